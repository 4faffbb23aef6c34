/*
 * Ties a PrinterDevice to the shared InfoprintStatistics behaviour: the constructor stores it in
 * the inherited _printerDevice field, and both load overrides simply run the base versions.
 */
using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.InfoprintModels
{
    public class InfoprintDefaultModel : InfoprintStatistics
    {
        public InfoprintDefaultModel(PrinterDevice printerDevice)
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
