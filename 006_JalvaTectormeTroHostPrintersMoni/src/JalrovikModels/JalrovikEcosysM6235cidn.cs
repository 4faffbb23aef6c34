/*
 * Handles a colour copier that reports no fax. Supplies keep their descriptions, and only the part
 * numbers of toner cartridges are replaced, chosen by colorant. Counters get a BlackOnly counter
 * and a TotalPrints counter read from a separate OID branch. The base scan counters are then
 * normalised: ScansColor shares are zeroed and ScansMono becomes TotalScans.
 */
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    public class JalrovikEcosysM6235cidn : JalrovikStatistics
    {
        public JalrovikEcosysM6235cidn(JalvaTec.tormeTro.Host.Business.PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void GetIsFax()
        {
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

            foreach (var s in _printerDevice.SuppliesList)
            {
                // Colorants are matched case-insensitively: cyan row 1, magenta 2, yellow 3, black
                // 4. The descriptions are not changed.
                if (s.Type == SupplyType.TonerCartridge && s.ColorantValue.ToLower().Equals("cyan"))
                {
                    s.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.1", _printerDevice).ToString();
                }
                if (s.Type == SupplyType.TonerCartridge && s.ColorantValue.ToLower().Equals("magenta"))
                {
                    s.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.2", _printerDevice).ToString();
                }
                if (s.Type == SupplyType.TonerCartridge && s.ColorantValue.ToLower().Equals("yellow"))
                {
                    s.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.3", _printerDevice).ToString();
                }
                if (s.Type == SupplyType.TonerCartridge && s.ColorantValue.ToLower().Equals("black"))
                {
                    s.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.4", _printerDevice).ToString();
                }
            }
        }
        public override void LoadCountersList()
        {
            base.LoadCountersList();

            Counter counterCopyMono = new Counter(CounterType.BlackOnly);
            // Only Total is set here, unlike the M6230 handling, where Mono copies Total.
            counterCopyMono.Total = (SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.5.1.1.2.1", _printerDevice));
            Statistic.AddCounter(_printerDevice, counterCopyMono);

            Counter pCountTotal = new Counter(CounterType.TotalPrints);
            // TotalPrints is read from a different OID branch than the other counters, and only
            // its Total is set.
            pCountTotal.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.46.10.1.1.5.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, pCountTotal);

            // Neither counter added above has a scan type, so this loop changes only the scan
            // counters loaded by the base.
            foreach (var counter in _printerDevice.CountersList)
            {
                if (counter.Type == CounterType.ScansColor)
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
