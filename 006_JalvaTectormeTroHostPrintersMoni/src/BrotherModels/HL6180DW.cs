using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    /// <summary>
    /// Brother HL-6180DW: no reading of its own, so it is read as any Brother model
    /// (BrotherDefaultModel).
    /// </summary>
    class HL6180DW : BrotherDefaultModel
    {
        public HL6180DW(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
