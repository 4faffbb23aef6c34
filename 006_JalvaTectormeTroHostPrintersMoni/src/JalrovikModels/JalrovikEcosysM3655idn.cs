/*
 * Supplies this model's statistics: fixed capability flags, a fifteen-part firmware string, toner
 * part numbers and three added counters. Unlike the other models, LoadCountersList reads each
 * value into Mono first and copies it to Total, which gives the same pair. The relabel loop runs
 * last, after the additions, and turns every PrintColor counter still in the list into
 * ScanMonoSpecificProtocol.
 */
using System;

using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    public class JalrovikEcosysM3655idn : JalrovikStatistics
    {
        /// <summary>
        /// Stores the device in the inherited field read and written by every override.
        /// </summary>
        public JalrovikEcosysM3655idn(JalvaTec.tormeTro.Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// Each capability method sets a constant; no reading is taken, so every unit of this model
        /// reports the same flags.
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
            try
            {
                // Fifteen readings at suffixes 1 to 15 are joined with ¬, fourteen separators in
                // all. A null reply throws inside ToString and the catch returns an empty string,
                // so a single missing part empties the whole result.
                return 
                    SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.11.1.3.1", _printerDevice).ToString() + "¬" +
                    SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.11.1.3.2", _printerDevice).ToString() + "¬" +
                    SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.11.1.3.3", _printerDevice).ToString() + "¬" +
                    SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.11.1.3.4", _printerDevice).ToString() + "¬" +
                    SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.11.1.3.5", _printerDevice).ToString() + "¬" +
                    SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.11.1.3.6", _printerDevice).ToString() + "¬" +
                    SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.11.1.3.7", _printerDevice).ToString() + "¬" +
                    SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.11.1.3.8", _printerDevice).ToString() + "¬" +
                    SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.11.1.3.9", _printerDevice).ToString() + "¬" +
                    SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.11.1.3.10", _printerDevice).ToString() + "¬" +
                    SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.11.1.3.11", _printerDevice).ToString() + "¬" +
                    SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.11.1.3.12", _printerDevice).ToString() + "¬" +
                    SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.11.1.3.13", _printerDevice).ToString() + "¬" +
                    SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.11.1.3.14", _printerDevice).ToString() + "¬" +
                    SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.11.1.3.15", _printerDevice).ToString();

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
                    // All toners share the value from this one fixed OID.
                    s.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.1",_printerDevice).ToString();                    
                }
            }
        }

        public override void LoadCountersList()
        {
            // The base call fills the counter list before the additions and the relabel pass
            // below.
            base.LoadCountersList();

            //copy/impressão monocronmatica
            Counter counter = new Counter(CounterType.Total);
            // Reads into Mono, then copies to Total, so a reading of 5000 gives Mono 5000 and
            // Total 5000.
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.5.1.1.2.1", _printerDevice);
            counter.Total = counter.Mono;
            Statistic.AddCounter(_printerDevice, counter);

            //Copy
            counter = new Counter(CounterType.CopyMono);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.1", _printerDevice);
            counter.Total = counter.Mono;
            Statistic.AddCounter(_printerDevice, counter);

            //Scan
            counter = new Counter(CounterType.ScanMonoFlatbed);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.2", _printerDevice);
            counter.Total = counter.Mono;
            Statistic.AddCounter(_printerDevice, counter);

            // Placed after the three additions, which are Total, CopyMono and ScanMonoFlatbed, so
            // only PrintColor counters left by the base call are affected.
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
