using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.CanonModels
{
    /// <summary>
    /// Canon MAXIFY GX6000: same ink tank line as the G6000, read the same way.
    /// </summary>
    class CanonGX6000 : CanonG6000
    {
        public CanonGX6000(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
