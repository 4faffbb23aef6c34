using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.ToshibaModels
{
    /// <summary>
    /// Toshiba e-STUDIO6540c: no reading of its own, so it is read as any Toshiba model
    /// (ToshibaDefaultEngine2).
    /// </summary>
    class ToshibaeStudio6540c : ToshibaDefaultEngine2
    {
        public ToshibaeStudio6540c(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
