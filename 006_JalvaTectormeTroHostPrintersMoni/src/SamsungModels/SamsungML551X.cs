using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SamsungModels
{
    /// <summary>
    /// Samsung ML-551x: no reading of its own, so it is read as any Samsung model
    /// (SamsungDefaultModel).
    /// </summary>
    class SamsungML551X : SamsungDefaultModel
    {
        public SamsungML551X(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
