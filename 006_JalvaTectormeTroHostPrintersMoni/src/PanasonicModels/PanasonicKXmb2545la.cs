using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.PanasonicModels
{
    /// <summary>
    /// Panasonic KX-MB2545LA: no reading of its own, so it is read as any Panasonic model.
    /// </summary>
    class PanasonicKXmb2545la : PanasonicDefaultModel
    {
        public PanasonicKXmb2545la(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
