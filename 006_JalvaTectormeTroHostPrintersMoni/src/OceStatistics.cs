using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.OceModels;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers
{
    /// <summary>
    /// Base for Océ devices; the factory picks the model class from the model name, which
    /// LoadModelName takes from after the comma of the device description.
    /// </summary>
    public abstract class OceStatistics : Statistic
    {
        internal static OceStatistics GetOCEInstance(PrinterDevice printerDevice)
        {
            LoadModelName(ref printerDevice);

            switch (printerDevice.Model.ToLower().Replace(" ", string.Empty))
            {
                case "varioprint110": return new OceVarioPrint110(printerDevice);
                default: return new OceDefaultModel(printerDevice);
            }
        }

        protected OceStatistics()
        {
        }
    }
}
