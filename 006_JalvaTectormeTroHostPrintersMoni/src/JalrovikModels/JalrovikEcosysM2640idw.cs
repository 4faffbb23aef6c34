/*
 * Adds toner part numbers and two scan and copy counters on top of what JalrovikStatistics loads
 * for this model. Capability flags and firmware are inherited unchanged. Each Load override calls
 * the base first so the device lists are filled before they are edited or extended.
 */
using System;

using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    public class JalrovikEcosysM2640idw : JalrovikStatistics
    {
        public JalrovikEcosysM2640idw(JalvaTec.tormeTro.Host.Business.PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (Supply s in _printerDevice.SuppliesList)
            {
                // The colorant test lowercases first, so any casing of "black" matches. Only black
                // toner is given the part number read from this fixed OID.
                if (s.Type == SupplyType.Toner && (s.ColorantValue.ToLower() == "black"))
                {
                    s.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.1",
                        _printerDevice).ToString();
                }
            }
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();

            //Scan
            var counter = new Counter(CounterType.ScanMonoFlatbed);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.2", _printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            //Copy
            counter = new Counter(CounterType.CopyMono);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.1", _printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);
        }
    }
}
