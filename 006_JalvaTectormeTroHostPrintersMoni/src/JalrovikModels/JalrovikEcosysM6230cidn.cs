/*
 * Handles a colour copier that reports no fax. For each toner cartridge, the colorant picks a row
 * of the supplies description column, and that value becomes both the part number and part of a
 * rebuilt description. Counters get an appended BlackOnly counter with Mono equal to Total.
 * ScansColor shares are then zeroed and ScansMono is renamed to TotalScans.
 */
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    public class JalrovikEcosysM6230cidn : JalrovikStatistics
    {
        public JalrovikEcosysM6230cidn(JalvaTec.tormeTro.Host.Business.PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void GetIsFax()
        {
            // Fax is cleared explicitly for this model, while copier, colour, duplex and scan are
            // set.
            _printerDevice.IsFax = false;
        }

        public override void GetIsColor()
        {
            _printerDevice.IsColor = true;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            string serial = "";
            foreach (var s in _printerDevice.SuppliesList)
            {
                // Colorants are matched case-insensitively: cyan row 1, magenta 2, yellow 3, black
                // 4. A cyan read of "X" gives the description "Toner Cyan X" and the part number
                // "X". A colorant matches at most one of the four checks, and supplies that are
                // not toner are left untouched.
                if (s.Type == SupplyType.TonerCartridge && s.ColorantValue.ToLower() == "cyan")
                {
                    serial = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.1", _printerDevice).ToString();
                    s.Description = "Toner Cyan " + serial;
                    s.PartNumber = serial;
                }
                if (s.Type == SupplyType.TonerCartridge && s.ColorantValue.ToLower() == "magenta")
                {
                    serial = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.2", _printerDevice).ToString();
                    s.Description = "Toner Magenta " + serial;
                    s.PartNumber = serial;
                }
                if (s.Type == SupplyType.TonerCartridge && s.ColorantValue.ToLower() == "yellow")
                {
                    serial = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.3", _printerDevice).ToString();
                    s.Description = "Toner Yellow " + serial;
                    s.PartNumber = serial;
                }
                if (s.Type == SupplyType.TonerCartridge && s.ColorantValue.ToLower() == "black")
                {
                    serial = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.4", _printerDevice).ToString();
                    s.Description = "Toner Black " + serial;
                    s.PartNumber = serial;
                }
            }
        }
        public override void LoadCountersList()
        {
            base.LoadCountersList();
            // This counter is added before the loop, but the type BlackOnly matches neither
            // branch, so the loop leaves it unchanged.
            Counter counterCopyMono = new Counter(CounterType.BlackOnly);
            counterCopyMono.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.5.1.1.2.1", _printerDevice);
            // Mono copies Total, so both hold the same count.
            counterCopyMono.Mono = counterCopyMono.Total;
            Statistic.AddCounter(_printerDevice, counterCopyMono);
            foreach(var counter in _printerDevice.CountersList)
            {
                // Total is kept and only the Mono and Color shares are zeroed.
                if(counter.Type == CounterType.ScansColor)
                {
                    counter.Mono = 0;
                    counter.Color = 0;
                }
                if (counter.Type == CounterType.ScansMono)
                {
                    // Only the type changes; the counts the base read are kept.
                    counter.Type = CounterType.TotalScans;
                }
            }
        }
    }
}
