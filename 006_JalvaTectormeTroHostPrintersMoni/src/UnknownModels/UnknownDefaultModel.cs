/*
 * Adds no behaviour of its own: it keeps the given PrinterDevice for the inherited statistics
 * code, and both list loaders call the UnknownStatistics implementations unchanged.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.UnknownModels
{
    public class UnknownDefaultModel : UnknownStatistics
    {

        public UnknownDefaultModel(PrinterDevice printerDevice)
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
