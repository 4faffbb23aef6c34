using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SamsungModels
{
    /// <summary>
    /// Samsung M4530ND: no reading of its own, so it is read as any Samsung model
    /// (SamsungDefaultModel).
    /// </summary>
    class SamsungM4530ND : SamsungDefaultModel
    {
        public SamsungM4530ND(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
