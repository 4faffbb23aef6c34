/*
 * Hands counter loading to a fresh CanonDefaultEngine2 on the same device. It keeps the base
 * supply lookup, then sets MaxCapacity to -2 on every supply it returned.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Tracer;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics;


namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.CanonModels
{
    internal class IR3245 : CanonStatistics
    {

        public IR3245(PrinterDevice printerDevice)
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
            // The loop must follow the base call, since it rewrites the entries that call leaves
            // in SuppliesList.
            foreach (var item in _printerDevice.SuppliesList)
            {
                item.MaxCapacity = -2;
            }
        }
    }
}
