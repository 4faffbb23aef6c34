using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SamsungModels
{
    /// <summary>
    /// Samsung M4580FX: no reading of its own, so it is read as any Samsung model
    /// (SamsungDefaultModel).
    /// </summary>
    class SamsungM4580FX : SamsungDefaultModel
    {
        public SamsungM4580FX(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
