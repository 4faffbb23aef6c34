/*
 * Keeps the base Xerox counter and supply loading unchanged; the constructor only stores the
 * device in the inherited _printerDevice field for those methods to use.
 */
using JalvaTec.tormeTro.Host.Business;


namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    public class XeroxDefaultModel : XeroxStatistics
    {
        public XeroxDefaultModel(PrinterDevice printerDevice)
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
