using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SamsungModels
{
    /// <summary>
    /// Samsung CLX-9251: no reading of its own, so it is read as any Samsung model
    /// (SamsungDefaultModel).
    /// </summary>
    class SamsungCLX9251 : SamsungDefaultModel
    {
        public SamsungCLX9251(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
