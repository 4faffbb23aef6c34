/*
 * Describes one printer model to the monitor by overriding JalrovikStatistics hooks on the
 * PrinterDevice given to the constructor. The capability methods write fixed flags instead of
 * asking the device. GetFirmwareVersion joins nine readings into one string. The two Load methods
 * first let the base class fill the supply and counter lists and then adjust them, so each
 * override relies on the base call running first.
 */
using System;

using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    class JalrovikCS4002i : JalrovikStatistics
    {

        /// <summary>
        /// Keeps the device in the inherited _printerDevice field; every override below reads from
        /// and writes to this same object.
        /// </summary>
        public JalrovikCS4002i(JalvaTec.tormeTro.Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }
        
        /// <summary>
        /// This flag and the four after it are constants for the model: nothing is read from the
        /// device, so every unit reports the same answers.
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

        public override string GetFirmwareVersion()
        {
            // The nine values are joined with ¬, giving eight separators, as in "A¬B¬…¬I". A null
            // reply makes ToString throw, and any exception lands in the catch, so one failed read
            // discards the whole string and returns empty.
            try
            {
                return
                    SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.1", _printerDevice).ToString() + "¬" +
                    SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.2", _printerDevice).ToString() + "¬" +
                    SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.3", _printerDevice).ToString() + "¬" +
                    SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.4", _printerDevice).ToString() + "¬" +
                    SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.5", _printerDevice).ToString() + "¬" +
                    SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.6", _printerDevice).ToString() + "¬" +
                    SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.7", _printerDevice).ToString() + "¬" +
                    SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.8", _printerDevice).ToString() + "¬" +
                    SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.9", _printerDevice).ToString();
            }
            catch
            {
                return string.Empty;
            }
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (Supply s in _printerDevice.SuppliesList)
            {
                if (s.Type == SupplyType.Toner)
                {
                    // Every toner entry gets the value read from this one fixed OID, so several
                    // toners would all carry the same part number.
                    s.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.1",
                        _printerDevice).ToString();
                }
            }
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();

            //TOTAL
            var counter = new Counter(CounterType.Total);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.5.1.1.2.1", _printerDevice);
            // Mono mirrors Total, in line with IsColor being false for this model.
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            //Scan
            counter = new Counter(CounterType.ScanMonoFlatbed);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.2", _printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            //Copy
            counter = new Counter(CounterType.CopyMono);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.1", _printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            // Runs after the three additions above. None of them is PrintColor, so only the
            // PrintColor counters already in the list at this point are relabelled as
            // ScanMonoSpecificProtocol.
            foreach (Counter c in _printerDevice.CountersList)
            {
                if (c.Type == CounterType.PrintColor)
                {
                    c.Type = CounterType.ScanMonoSpecificProtocol;
                }
            }
        }


    }
}
