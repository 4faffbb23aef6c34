/*
 * Adapts the Okidata base handling for this model. Supplies come from the base loader, and then
 * one entry is retyped. Counters are read from vendor OIDs over SNMP, and Mono is copied from
 * Total where the code reads no separate mono value.
 */
using System;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using HtmlAgilityPack;
using JalvaTec.Core.Net.Protocols.SNMP;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.OkidataModels
{
    class ES5112 : OkidataStatistics
    {
        public ES5112(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            // Only the first supply typed OpcWasteInk is retyped as Drum, and its MaxCapacity is
            // forced to -2. The break stops the scan, so any later OpcWasteInk entries keep their
            // type.
            foreach (Supply objSupply in _printerDevice.SuppliesList)
            {
                if (objSupply.Type == SupplyType.OpcWasteInk)
                {
                    objSupply.Type = SupplyType.Drum;
                    objSupply.MaxCapacity = -2;
                    break;
                }
            }
        }

        public override void LoadCountersList()
        {
            Counter objCounter = new Counter(CounterType.General);
            objCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.4.100", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, objCounter);

            // Total is read from the same OID as the General counter in a second SNMP request, and
            // Mono mirrors it. Both counters therefore report one figure.
            objCounter = new Counter(CounterType.Total);
            objCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.4.100", this._printerDevice);
            objCounter.Mono = objCounter.Total;
            Statistic.AddCounter(this._printerDevice, objCounter);

            objCounter = new Counter(CounterType.PRINT_PAGES);
            objCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.4.4", this._printerDevice);
            objCounter.Mono = objCounter.Total;
            Statistic.AddCounter(this._printerDevice, objCounter);

            objCounter = new Counter(CounterType.ALL_SHEETS_PRINTED);
            objCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.6.101", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, objCounter);
        }
    }
}
