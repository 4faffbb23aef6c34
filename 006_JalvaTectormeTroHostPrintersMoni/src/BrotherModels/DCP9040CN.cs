using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    /// <summary>
    /// Brother DCP-9040CN: same series as the DCP-9045CDN, read the same way.
    /// </summary>
    class DCP9040CN : DCP9045CDN
    {
        public DCP9040CN(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
