using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SatoModels
{
    /// <summary>
    /// Sato label printer: read as SatoStatistics reads every Sato model (impressions and labels).
    /// </summary>
    class SatoDefaultModel : SatoStatistics
    {
        public SatoDefaultModel(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }
    }
}
