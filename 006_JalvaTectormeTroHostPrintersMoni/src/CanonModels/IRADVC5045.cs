/*
 * Both supplies and counters come from fresh CanonDefaultEngine2 instances on the same device
 * rather than from the base class. Every supply then gets a MaxCapacity of -2.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Tracer;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics;


namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.CanonModels
{
    public class IRADVC5045 : CanonStatistics
    {
        public IRADVC5045(PrinterDevice pd)
        {
            _printerDevice = pd;
        }
        public override void LoadSuppliesList()
        {
            new CanonDefaultEngine2(_printerDevice).LoadSuppliesList();
            // Walks _printerDevice.SuppliesList, so it relies on the engine having written its
            // supplies to the same device object it was given.
            foreach (var item in _printerDevice.SuppliesList)
            {
                item.MaxCapacity = -2;
            }
        }

        public override void LoadCountersList()
        {
            new CanonDefaultEngine2(_printerDevice).LoadCountersList();
        }

    }
}
