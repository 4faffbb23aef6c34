using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    /// <summary>
    /// Brother HL-L6202DW: same series as the HL-L6402DW, read the same way.
    /// </summary>
    class HLL6202DW : HLL6402DW
    {
        public HLL6202DW(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
