/*
 * Keeps the base supply lookup as it is and hands counter loading to a fresh CanonDefaultEngine2
 * built on the same device.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Tracer;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics;


namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.CanonModels
{
    internal class IRADVC2225 : CanonStatistics
    {
        public IRADVC2225(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }
     
        public override void LoadSuppliesList()
        {
            // Calls only the base, so supplies behave exactly as if this method were not
            // overridden.
            base.LoadSuppliesList();
        }

        public override void LoadCountersList()
        {
            new CanonDefaultEngine2(_printerDevice).LoadCountersList();
        }
    }
}
