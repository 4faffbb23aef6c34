/*
 * Epson model statistics class that adds no behaviour of its own: it stores the given
 * PrinterDevice in _printerDevice and sends counter and supply loading straight to the
 * EpsonStatistics base implementations.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.Core.Types.String;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.EpsonModels
{
    public class EpsonDefaultModel : EpsonStatistics
    {
        #region Constructor
        public EpsonDefaultModel(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }
        #endregion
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
