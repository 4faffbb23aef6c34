using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    /// <summary>
    /// Brother DCP-9020CDN: no reading of its own, so it is read as any Brother model
    /// (BrotherDefaultModel).
    /// </summary>
    class DCP9020CDN : BrotherDefaultModel
    {
        public DCP9020CDN(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
