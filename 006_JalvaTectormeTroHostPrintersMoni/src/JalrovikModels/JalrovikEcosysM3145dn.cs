/*
 * Supplies model-specific statistics: fixed capability flags with fax off, a fourteen-part
 * firmware string built in a loop, toner part numbers and extra counters appended after the base
 * ones. Both Load overrides call the base method first, because they then read or extend the lists
 * it fills on the device.
 */
using System;

using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    public class JalrovikEcosysM3145dn : JalrovikStatistics
    {
        public JalrovikEcosysM3145dn(JalvaTec.tormeTro.Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override string GetFirmwareVersion()
        {            
            String locOidFirmwareVersion = ".1.3.6.1.4.1.1347.42.5.11.1.3.";
            
            String locListFirmwareVersion = "";

            // For i from 1 to 14 the reply at prefix plus i is appended, with ¬ after every part
            // but the last. That gives 13 separators, as in "a¬b¬…¬n".
            for (int i = 1; i <= 14; i++)
            {
                // The null-conditional turns a null reply into null, which string concatenation
                // treats as empty, so a missing part leaves an empty slot between separators.
                // There is no catch here, so exceptions from SnmpHelper reach the caller.
                string locGetResponse = SnmpHelper.GetResponse(locOidFirmwareVersion + i.ToString(), _printerDevice)?.ToString();
                locListFirmwareVersion += locGetResponse;
                if (i != 14)
                {
                    locListFirmwareVersion += "¬";
                }
            }

            return locListFirmwareVersion;
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void GetIsFax()
        {
            // Fax is the only capability set to false besides color for this model.
            _printerDevice.IsFax = false;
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
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (Supply s in _printerDevice.SuppliesList)
            {
                if (s.Type.Equals(SupplyType.Toner))
                {
                    s.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.1", _printerDevice).ToString();
                }
            }
        }
        public override void LoadCountersList()
        {
            base.LoadCountersList();

            // Copies Total into Mono for each EmailMono counter created by the base call.
            foreach (Counter c in _printerDevice.CountersList)
            {
                if (c.Type.Equals(CounterType.EmailMono))
                {
                    c.Mono = c.Total;
                }
            }

            //copy/impressão colorida        
            var counter = new Counter(CounterType.ScanMonoSpecificProtocol)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.1", _printerDevice)
            };
            // This ScanMonoSpecificProtocol counter carries only Total, with Mono left unset,
            // while the three counters after it mirror Total into Mono.
            Statistic.AddCounter(_printerDevice, counter);

            //Copy/impressão monocronmatica
            counter = new Counter(CounterType.CopyMono)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.1", _printerDevice)
            };
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            //scan
            counter = new Counter(CounterType.ScanMonoFlatbed)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.2", _printerDevice)
            };
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            //Total
            counter = new Counter(CounterType.Total)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.5.1.1.2.1", _printerDevice)
            };
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);
        }
    }
}
