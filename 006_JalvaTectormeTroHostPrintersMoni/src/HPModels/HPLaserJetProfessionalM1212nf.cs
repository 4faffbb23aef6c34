/*
 * Reads counters for this model straight from the `OIDGeneral` SNMP value and gets the serial from
 * an HP OID. Supply part numbers are accepted only when the supply description is itself a
 * six-character code.
 */
using System.Text.RegularExpressions;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    internal class HPLaserJetProfessionalM1212nf : HPStatistics
    {
        public HPLaserJetProfessionalM1212nf(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            var counter = new Counter(CounterType.General);
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.Mono_Goal);
            // This is a second SNMP read of the same OID, not a copy of the value above. The two
            // counters can differ if the device count changes between the reads.
            counter.Total = counter.Mono = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (var supply in _printerDevice.SuppliesList)
            {
                try
                {
                    var desc = supply.Description.Trim();
                    // The pattern needs two non-space characters, three digits, then one non-space
                    // character. With the length check, the whole trimmed description must have
                    // that shape: "CE285A" passes, while "HP CE285A" is rejected. A null
                    // description throws, and the catch turns that into an empty part number.
                    var regexPN = new Regex(@"\S\S\d\d\d\S");
                    desc = regexPN.IsMatch(desc) && desc.Length == 6 ? desc : "";
                    supply.PartNumber = desc;
                }
                catch
                {
                    supply.PartNumber = "";
                }
            }
        }

        public override string GetSerialNumber()
        {
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.3.0", _printerDevice).ToString();
        }
    }
}
