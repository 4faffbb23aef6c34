/*
 * Reads the serial from a model-specific SNMP OID and loads counters through a fresh
 * CanonDefaultEngine2 on the same device. After the base supply lookup, it sets each supply's
 * MaxCapacity to -2.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Tracer;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics;


namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.CanonModels
{
    internal class IR3235 : CanonStatistics
    {
        public IR3235(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }
        
        public override string GetSerialNumber()
        {
            // The raw response text is returned without passing through ClearSerialNumber.
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.1602.1.2.1.8.1.3.1.1", _printerDevice).ToString();
        }

        public override void LoadCountersList()
        {
            new CanonDefaultEngine2(_printerDevice).LoadCountersList();
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            // Runs after base.LoadSuppliesList, so it changes every entry that call leaves in
            // SuppliesList.
            foreach (var item in _printerDevice.SuppliesList)
            {
                item.MaxCapacity = -2;
            }
        }
    }
}
