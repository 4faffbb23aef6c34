using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.ToshibaModels
{
    /// <summary>
    /// Toshiba e-STUDIO306LP: no reading of its own, so it is read as any Toshiba model
    /// (ToshibaDefaultEngine2).
    /// </summary>
    class ToshibaeStudio306lp : ToshibaDefaultEngine2
    {
        public ToshibaeStudio306lp(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
