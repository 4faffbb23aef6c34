using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    /// <summary>
    /// Brother DCP-T700W: no reading of its own, so it is read as any Brother model
    /// (BrotherDefaultModel).
    /// </summary>
    class DCPT700W : BrotherDefaultModel
    {
        public DCPT700W(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
