using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    /// <summary>
    /// Brother HL-5350DN/LT and HL-5350LT: the HL-5350DN with the lower tray, read the same way.
    /// </summary>
    class HL5350 : HL5350DN
    {
        public HL5350(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
