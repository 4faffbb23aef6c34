using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SamsungModels
{
    /// <summary>
    /// Samsung ML-371x: no reading of its own, so it is read as any Samsung model
    /// (SamsungDefaultModel).
    /// </summary>
    class SamsungML371X : SamsungDefaultModel
    {
        public SamsungML371X(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
