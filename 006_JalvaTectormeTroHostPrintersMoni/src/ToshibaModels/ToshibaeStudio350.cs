using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.ToshibaModels
{
    /// <summary>
    /// Toshiba e-STUDIO350: no reading of its own, so it is read as any Toshiba model
    /// (ToshibaDefaultEngine2).
    /// </summary>
    class ToshibaeStudio350 : ToshibaDefaultEngine2
    {
        public ToshibaeStudio350(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
