using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.PanasonicModels
{
    /// <summary>
    /// Panasonic device: read as PanasonicStatistics reads every Panasonic model.
    /// </summary>
    class PanasonicDefaultModel : PanasonicStatistics
    {
        public PanasonicDefaultModel(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }
    }
}
