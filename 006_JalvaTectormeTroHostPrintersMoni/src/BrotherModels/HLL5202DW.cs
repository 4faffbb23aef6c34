using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    /// <summary>
    /// Brother HL-L5202DW: no reading of its own, so it is read as any Brother model
    /// (BrotherDefaultModel).
    /// </summary>
    class HLL5202DW : BrotherDefaultModel
    {
        public HLL5202DW(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
