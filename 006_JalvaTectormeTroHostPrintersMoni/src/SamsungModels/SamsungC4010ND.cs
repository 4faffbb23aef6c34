using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SamsungModels
{
    /// <summary>
    /// Samsung C4010ND: no reading of its own, so it is read as any Samsung model
    /// (SamsungDefaultModel).
    /// </summary>
    class SamsungC4010ND : SamsungDefaultModel
    {
        public SamsungC4010ND(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
