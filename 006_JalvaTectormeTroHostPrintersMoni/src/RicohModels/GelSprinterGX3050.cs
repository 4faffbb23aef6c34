using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    /// <summary>
    /// Ricoh GelSprinter GX3050: same GelSprinter family as the GX e3300N, read the same way.
    /// </summary>
    class GelSprinterGX3050 : RicohGelSprinterGXe3300N
    {
        public GelSprinterGX3050(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
