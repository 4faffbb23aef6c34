using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.CanonModels
{
    /// <summary>
    /// Canon MAXIFY GX7000: same ink tank line as the G7000, read the same way.
    /// </summary>
    class CanonGX7000 : CanonG7000
    {
        public CanonGX7000(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
