using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SamsungModels
{
    /// <summary>
    /// Samsung CLX-8385X: the CLX-8385 with the extended options, read the same way.
    /// </summary>
    class SamsungCLX8385X : SamsungCLX8385
    {
        public SamsungCLX8385X(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
