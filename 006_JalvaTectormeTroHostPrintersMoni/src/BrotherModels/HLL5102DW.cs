using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    /// <summary>
    /// Brother HL-L5102DW: no reading of its own, so it is read as any Brother model
    /// (BrotherDefaultModel).
    /// </summary>
    class HLL5102DW : BrotherDefaultModel
    {
        public HLL5102DW(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
