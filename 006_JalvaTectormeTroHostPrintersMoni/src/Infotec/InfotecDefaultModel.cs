/*
 * Ties a PrinterDevice to the InfotecStatistics behaviour without changing it: the constructor
 * stores the device in the inherited _printerDevice field, and both load overrides just call their
 * base versions, so counters and supplies come from the shared Infotec logic.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.Infraestructure;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.Infotec
{
    class InfotecDefaultModel : InfotecStatistics
    {
        public InfotecDefaultModel(PrinterDevice printerDevice)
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
