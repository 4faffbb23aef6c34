/*
 * Uses the base supply lookup and then sets every supply's MaxCapacity to -2. Counters are loaded
 * by a fresh CanonDefaultEngine built on the same device.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Tracer;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics;


namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.CanonModels
{
    internal class IR5055 : CanonStatistics
    {
        public IR5055(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (var item in _printerDevice.SuppliesList)
            {
                item.MaxCapacity = -2;
            }
        }

        public override void LoadCountersList()
        {
            // Uses the first default engine, not CanonDefaultEngine2, so counters follow that
            // engine's reading rules.
            new CanonDefaultEngine(_printerDevice).LoadCountersList();
        }
    }
}
