using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    /// <summary>
    /// Brother DCP-T500W: no reading of its own, so it is read as any Brother model
    /// (BrotherDefaultModel).
    /// </summary>
    class DCPT500W : BrotherDefaultModel
    {
        public DCPT500W(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
