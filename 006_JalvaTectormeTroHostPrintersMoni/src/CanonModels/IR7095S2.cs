/*
 * Loads counters through CanonDefaultEngine2 and reads the serial raw from a model-specific SNMP
 * OID. After the base supply lookup, each supply gets MaxCapacity -2 and a part number taken from
 * one extra SNMP query per supply.
 */
using JalvaTec.Core.Net.Protocols.SNMP;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Tracer;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics;

using System;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.CanonModels
{
    internal class IR7095S2 : CanonStatistics
    {
        public IR7095S2(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            new CanonDefaultEngine2(_printerDevice).LoadCountersList();
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            int supplyIndex = 0;
            foreach (var item in _printerDevice.SuppliesList)
            {
                item.MaxCapacity = -2;
                // Incremented before the query so the first supply reads row 1; e.g. the third
                // supply queries the OID ending in .1.3. The pairing holds only while list order
                // matches the device's row order.
                supplyIndex++;
                // The description OID is queried per supply, so each supply gets the first word of
                // its own response as its part number.
                var response = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1." + supplyIndex, _printerDevice).ToString();
                string[] parts = response.Split(' ');
                // Split always returns at least one element, so an empty response gives an empty
                // part number rather than an exception.
                item.PartNumber = parts[0];
            }
        }

        public override string GetSerialNumber()
        {
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.1602.1.2.1.4.0", _printerDevice).ToString();
        }

    }
}
