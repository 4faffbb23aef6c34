using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SamsungModels
{
    /// <summary>
    /// Samsung CLX-8385: no reading of its own, so it is read as any Samsung model
    /// (SamsungDefaultModel).
    /// </summary>
    class SamsungCLX8385 : SamsungDefaultModel
    {
        public SamsungCLX8385(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
