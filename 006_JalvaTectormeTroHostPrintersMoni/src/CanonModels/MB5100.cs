/*
 * Supplies and counters both come straight from the base class, since each override only calls the
 * base method.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Tracer;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.CanonModels
{
    internal class MB5100 : CanonStatistics
    {

        public MB5100(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }
        
        /// <summary>
        /// Behaves exactly as if LoadCountersList were not overridden.
        /// </summary>
        public override void LoadCountersList()
        {
            base.LoadCountersList();
        }

    }
}
