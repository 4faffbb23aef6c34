using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SamsungModels
{
    /// <summary>
    /// Samsung ML-451x/501x: no reading of its own, so it is read as any Samsung model
    /// (SamsungDefaultModel).
    /// </summary>
    class SamsungML451x : SamsungDefaultModel
    {
        public SamsungML451x(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
