using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    /// <summary>
    /// Brother HL-4570CDW: same series as the HL-4150CDN, read the same way.
    /// </summary>
    class HL4570CDW : HL4150CDN
    {
        public HL4570CDW(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
