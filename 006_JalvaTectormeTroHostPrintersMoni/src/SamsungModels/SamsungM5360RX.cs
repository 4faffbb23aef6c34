using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SamsungModels
{
    /// <summary>
    /// Samsung M5360RX: no reading of its own, so it is read as any Samsung model
    /// (SamsungDefaultModel).
    /// </summary>
    class SamsungM5360RX : SamsungDefaultModel
    {
        public SamsungM5360RX(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
