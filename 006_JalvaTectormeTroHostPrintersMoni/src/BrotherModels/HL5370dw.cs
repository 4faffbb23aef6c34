using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    /// <summary>
    /// Brother HL-5370DW: the wireless model of the HL-5350DN series, read the same way.
    /// </summary>
    class HL5370dw : HL5350DN
    {
        public HL5370dw(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
