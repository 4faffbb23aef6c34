using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SamsungModels
{
    /// <summary>
    /// Samsung C3060FR: no reading of its own, so it is read as any Samsung model
    /// (SamsungDefaultModel).
    /// </summary>
    class SamsungC3060FR : SamsungDefaultModel
    {
        public SamsungC3060FR(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
