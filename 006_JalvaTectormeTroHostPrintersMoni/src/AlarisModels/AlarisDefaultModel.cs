using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.AlarisModels
{
    /// <summary>
    /// Alaris scanner: read as AlarisStatistics reads every Alaris model (pages, lamp and transport
    /// hours).
    /// </summary>
    class AlarisDefaultModel : AlarisStatistics
    {
        public AlarisDefaultModel(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }
    }
}
