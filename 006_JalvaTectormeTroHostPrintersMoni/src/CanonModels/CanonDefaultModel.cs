/*
 * Binds a Canon statistics collector to one printer with no model-specific handling: the
 * constructor stores the device in the inherited field and both list loaders defer entirely to the
 * base class.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.Controllers.Snmp.Services;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.CanonModels
{
    public class CanonDefaultModel : CanonStatistics
    {
        public CanonDefaultModel(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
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
