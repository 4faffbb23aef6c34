/*
 * Handles a colour model whose counters include a TotalPrints counter derived by summing three
 * counters the base loaded. A BlackOnly counter is also read directly from the device, and
 * GetSpecificColorLevel runs last. Firmware is built from three labelled reads through
 * GetResponseSnmp. LoadSuppliesList only delegates to the base.
 */
using JalvaTec.tormeTro.Host.Business.Counters;


namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    public class JalrovikEcosysM5526cdw : JalrovikStatistics
    {
        public JalrovikEcosysM5526cdw(JalvaTec.tormeTro.Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void GetIsColor()
        {
            _printerDevice.IsColor = true;
        }
        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }
        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }
        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
        }
        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }
        public override string GetFirmwareVersion()
        {
            try
            {
                // The result looks like "System a¬Engine b¬Panel c". A failure in any of the three
                // reads makes the whole method return string.Empty.
                return "System " + GetResponseSnmp(".1.3.6.1.4.1.1347.42.5.4.1.5.1") +
                    "¬" + "Engine " + GetResponseSnmp(".1.3.6.1.4.1.1347.42.5.4.1.5.2") +
                    "¬" + "Panel " + GetResponseSnmp(".1.3.6.1.4.1.1347.42.5.4.1.5.3");
            }
            catch
            {
                return string.Empty;
            }
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }
        public override void LoadCountersList()
        {
            base.LoadCountersList();
           
            // This accumulates the Totals of the TotalBlackPrints, TotalColorPrints and ScansMono
            // counters. For example, 1000 + 200 + 50 gives 1250, and it stays 0 if none of them is
            // present.
            int totalColorPrints = 0;
            foreach (var counter in _printerDevice.CountersList)
            {
                if (counter.Type.Equals(CounterType.ScansColor))
                {
                    // ScansColor keeps its Total but has its Mono and Color shares zeroed. It is
                    // not part of the sum.
                    counter.Mono = counter.Color = 0;
                }

                if (counter.Type.Equals(CounterType.TotalBlackPrints) ||
                    counter.Type.Equals(CounterType.TotalColorPrints) ||
                    counter.Type.Equals(CounterType.ScansMono))
                {
                    totalColorPrints += counter.Total;
                }
            }

            Counter totalColorPrintsCounter = new Counter(CounterType.TotalPrints)
            {
                Total = totalColorPrints
            };
            Statistic.AddCounter(_printerDevice, totalColorPrintsCounter);

            Counter totalBlackCopyCounter = new Counter(CounterType.BlackOnly)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.5.1.1.2.1", _printerDevice)
            };
            Statistic.AddCounter(_printerDevice, totalBlackCopyCounter);
            // This is called only after both counters have been added to the device.
            GetSpecificColorLevel();

        }
        /// <summary>
        /// Wraps the helper so that each firmware part can be concatenated as a plain string.
        /// </summary>
        private string GetResponseSnmp(string oid)
        {
            return SnmpHelper.GetResponse(oid, _printerDevice).ToString();
        }
    }
}
