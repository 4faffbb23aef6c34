using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SamsungModels
{
    /// <summary>
    /// Samsung ML-375x: no reading of its own, so it is read as any Samsung model
    /// (SamsungDefaultModel).
    /// </summary>
    class SamsungML375x : SamsungDefaultModel
    {
        public SamsungML375x(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
