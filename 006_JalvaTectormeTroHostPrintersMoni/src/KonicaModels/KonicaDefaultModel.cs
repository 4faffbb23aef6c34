/*
 * A Konica device handler with no behaviour of its own: the constructor stores the device, and
 * counter and supply loading forward straight to the inherited KonicaStatistics implementations.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.OID.Helpers;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.KonicaModels
{
    public class KonicaDefaultModel : KonicaStatistics
    {
        public KonicaDefaultModel(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();
        }
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }
    }
}
