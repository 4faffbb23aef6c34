using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SamsungModels
{
    /// <summary>
    /// Samsung C480W: no reading of its own, so it is read as any Samsung model
    /// (SamsungDefaultModel).
    /// </summary>
    class SamsungC480W : SamsungDefaultModel
    {
        public SamsungC480W(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
