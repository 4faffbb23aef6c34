using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    /// <summary>
    /// Used for models with no dedicated class. Both counters and supplies come entirely from the
    /// brand's shared behaviour in JalrovikStatistics.
    /// </summary>
    public class JalrovikDefaultModel : JalrovikStatistics
    {
        public JalrovikDefaultModel(PrinterDevice printerDevice)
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
