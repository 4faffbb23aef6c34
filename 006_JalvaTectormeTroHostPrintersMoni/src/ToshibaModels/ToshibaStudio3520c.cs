using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.ToshibaModels
{
    /// <summary>
    /// Toshiba e-STUDIO3520c: no reading of its own, so it is read as any Toshiba model
    /// (ToshibaDefaultEngine2).
    /// </summary>
    class ToshibaStudio3520c : ToshibaDefaultEngine2
    {
        public ToshibaStudio3520c(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
