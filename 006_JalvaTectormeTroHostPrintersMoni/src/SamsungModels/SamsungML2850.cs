using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SamsungModels
{
    /// <summary>
    /// Samsung ML-2850: no reading of its own, so it is read as any Samsung model
    /// (SamsungDefaultModel).
    /// </summary>
    class SamsungML2850 : SamsungDefaultModel
    {
        public SamsungML2850(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
