using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SamsungModels
{
    /// <summary>
    /// Samsung M283x: no reading of its own, so it is read as any Samsung model
    /// (SamsungDefaultModel).
    /// </summary>
    class SamsungM283x : SamsungDefaultModel
    {
        public SamsungM283x(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
