using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SamsungModels
{
    /// <summary>
    /// Samsung CLX-6260: no reading of its own, so it is read as any Samsung model
    /// (SamsungDefaultModel).
    /// </summary>
    class SamsungCLX6260 : SamsungDefaultModel
    {
        public SamsungCLX6260(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
