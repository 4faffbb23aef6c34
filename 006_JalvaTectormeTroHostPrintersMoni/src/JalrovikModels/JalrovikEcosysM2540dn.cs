/*
 * Configures statistics for this mono model: fixed capability flags, a two-part firmware string,
 * toner part numbers and a reworked counter list. LoadCountersList first edits the counters the
 * base class produced, then appends seven counters read from the device, so the edit loop only
 * ever touches entries created by the base call.
 */
using System;

using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    class JalrovikEcosysM2540dn : JalrovikStatistics
    {
       /// <summary>
       /// Stores the device in the inherited field that every override below uses.
       /// </summary>
       public JalrovikEcosysM2540dn(JalvaTec.tormeTro.Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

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
                // Two readings are joined by ¬, as in "X¬Y". If either reply is null or the query
                // throws, the catch returns an empty string rather than a partial value.
                return SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.1", _printerDevice).ToString() + "¬" +
                    SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.2", _printerDevice).ToString();                                     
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
                    // Each toner supply receives the reply from the same fixed OID.
                    s.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.1",
                        _printerDevice).ToString();
                }
            }
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();

            // Edits only base-created counters. PrintColor ones are renamed to
            // ScanMonoSpecificProtocol, and EmailMono ones get Mono copied from Total, so a Total
            // of 120 gives a Mono of 120.
            foreach (Counter c in _printerDevice.CountersList)
            {
                if (c.Type == CounterType.PrintColor)
                {
                    c.Type = CounterType.ScanMonoSpecificProtocol;
                }

                if (c.Type == CounterType.EmailMono)
                {
                    c.Mono = c.Total;
                }
            }

            //Copy
            var counter = new Counter(CounterType.CopyMono);
                // The copy, scan and total readings each go into Total and are mirrored into Mono.
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.1", _printerDevice);
                counter.Mono = counter.Total;                
                Statistic.AddCounter(_printerDevice, counter);

            //Scan
            counter = new Counter(CounterType.ScanMonoFlatbed);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.2", _printerDevice);
                counter.Mono = counter.Total;
                Statistic.AddCounter(_printerDevice, counter);

            //Total
            counter = new Counter(CounterType.Total);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.5.1.1.2.1",_printerDevice);
                counter.Mono = counter.Total;
                Statistic.AddCounter(_printerDevice, counter);

            //scan coler 
            counter = new Counter(CounterType.PrintColor);
            // This PrintColor counter is added after the relabel loop, so it keeps its type.
            // Unlike the counters around it, its Mono is left unset.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.4",_printerDevice);
            Statistic.AddCounter(_printerDevice, counter);            

            //email
            counter = new Counter(CounterType.EmailColor);
                // The email color counter and both HD counters copy Total into Mono, as the mono
                // counters do.
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.3",_printerDevice);
                counter.Mono = counter.Total;
                Statistic.AddCounter(_printerDevice, counter);            

            //hd
            counter = new Counter(CounterType.ScanMonoHD);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.5",_printerDevice);
                counter.Mono = counter.Total;
                Statistic.AddCounter(_printerDevice, counter);
           

            //hd color
            counter = new Counter(CounterType.ScanColorHD);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.6", _printerDevice);
                counter.Mono = counter.Total;
                Statistic.AddCounter(_printerDevice, counter);
            
        }
    }
}
