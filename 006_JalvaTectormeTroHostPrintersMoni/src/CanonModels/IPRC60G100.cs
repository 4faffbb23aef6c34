/*
 * Model profile that loads counters with CanonDefaultEngine and retypes supplies after the base
 * supply load.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.CanonModels
{
    using JalvaTec.Core.Net.Protocols.SNMP;
    using JalvaTec.tormeTro.Host.Business;
    using JalvaTec.tormeTro.Host.Business.Supplies;
    using System;

    internal class IPRC60G100 : CanonStatistics
    {
        public IPRC60G100(PrinterDevice printerDevice) 
        { 
            _printerDevice = printerDevice; 
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            // Each supply the base loader typed as Toner is retyped as WasteToner. Other types are
            // untouched, and nothing is added or removed.
            foreach (var supply in _printerDevice.SuppliesList)
            {
                if (supply.Type == SupplyType.Toner)
		        {
                    supply.Type = SupplyType.WasteToner;
                }
            }
        }

        public override void LoadCountersList()
        {
            new CanonDefaultEngine(_printerDevice).LoadCountersList();
        }
    }
}
