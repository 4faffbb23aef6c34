using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SamsungModels
{
    /// <summary>
    /// Samsung C4062FX: no reading of its own, so it is read as any Samsung model
    /// (SamsungDefaultModel).
    /// </summary>
    class SamsungC4062FX : SamsungDefaultModel
    {
        public SamsungC4062FX(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
