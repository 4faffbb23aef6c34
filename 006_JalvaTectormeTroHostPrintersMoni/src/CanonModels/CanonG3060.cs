using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.CanonModels
{
    /// <summary>
    /// Canon PIXMA G3060: no reading of its own, so it is read as any Canon model
    /// (CanonDefaultEngine2).
    /// </summary>
    class CanonG3060 : CanonDefaultEngine2
    {
        public CanonG3060(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
