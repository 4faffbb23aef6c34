using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.ToshibaModels
{
    /// <summary>
    /// Toshiba e-STUDIO500s: no reading of its own, so it is read as any Toshiba model
    /// (ToshibaDefaultEngine2).
    /// </summary>
    class ToshibaeStudio500s : ToshibaDefaultEngine2
    {
        public ToshibaeStudio500s(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
