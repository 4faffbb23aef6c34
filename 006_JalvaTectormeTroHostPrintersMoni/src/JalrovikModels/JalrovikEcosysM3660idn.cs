/*
 * Fills in statistics for a monochrome multifunction model. It runs the base collection first and
 * then corrects the result with SNMP reads specific to this model. LoadCountersList appends three
 * counters read from fixed OIDs, copying each Total into Mono, and renames the base's ScansMono
 * counter to TotalScans. LoadSuppliesList labels toner cartridges with a value read from the
 * printer. The GetIs overrides set fixed capability flags instead of probing the device.
 */
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    public class JalrovikEcosysM3660idn : JalrovikStatistics
    {
        public JalrovikEcosysM3660idn(JalvaTec.tormeTro.Host.Business.PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        public override void LoadCountersList()
        {
            // The base call runs first so that the renaming loop at the end sees the counters it
            // loaded.
            base.LoadCountersList();
            var blackCounter = new Counter(CounterType.BlackOnly);
            blackCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.5.1.1.2.1", _printerDevice);
            // Mono mirrors Total, so a reading of 5000 gives Total 5000 and Mono 5000.
            blackCounter.Mono = blackCounter.Total;
            Statistic.AddCounter(_printerDevice, blackCounter);

            //TotalCopyMono
            var totalMonoCopy = new Counter(CounterType.TotalCopyMono);
            totalMonoCopy.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.2", _printerDevice);
            totalMonoCopy.Mono = totalMonoCopy.Total;
            Statistic.AddCounter(_printerDevice, totalMonoCopy);

            //TotalPrints
            var totalMono = new Counter(CounterType.TotalPrintsMono);
            totalMono.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.1", _printerDevice);
            totalMono.Mono = totalMono.Total;
            Statistic.AddCounter(_printerDevice, totalMono);

            // Only the type changes and the counter keeps the values the base read, so 1500 scans
            // stay 1500 under TotalScans.
            foreach (var counter in _printerDevice.CountersList)
            {
                if (counter.Type == CounterType.ScansMono)
                {
                    counter.Type = CounterType.TotalScans;
                }
            }
        }


        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            string serial = "";
            foreach (var s in _printerDevice.SuppliesList)
            {
                if (s.Type == SupplyType.TonerCartridge)
                {
                    // Every toner cartridge reads row 1 of the supplies description column, so
                    // each gets the same value as its description suffix and its part number.
                    serial = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.1", _printerDevice).ToString();
                    s.Description = "Toner Black " + serial;
                    s.PartNumber = serial;
                }
            }

        }
        /// <summary>
        /// These flags are constant for this model: copier, fax, duplex and scan are set and colour
        /// is cleared.
        /// </summary>
        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }
        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
        }
        public override void GetIsColor()
        {
            _printerDevice.IsColor = false;
        }
        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }
        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }
    }
}
