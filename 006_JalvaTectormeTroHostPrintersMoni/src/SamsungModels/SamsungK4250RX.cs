using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SamsungModels
{
    /// <summary>
    /// Samsung K4250RX: no reading of its own, so it is read as any Samsung model
    /// (SamsungDefaultModel).
    /// </summary>
    class SamsungK4250RX : SamsungDefaultModel
    {
        public SamsungK4250RX(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
