using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SamsungModels
{
    /// <summary>
    /// Samsung M4370LX: no reading of its own, so it is read as any Samsung model
    /// (SamsungDefaultModel).
    /// </summary>
    class SamsungM4370LX : SamsungDefaultModel
    {
        public SamsungM4370LX(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
