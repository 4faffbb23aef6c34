using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.CanonModels
{
    /// <summary>
    /// Canon imagePRESS C700: no reading of its own, so it is read as any Canon model
    /// (CanonDefaultEngine2).
    /// </summary>
    class C700 : CanonDefaultEngine2
    {
        public C700(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
