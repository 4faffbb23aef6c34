using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.ToshibaModels
{
    /// <summary>
    /// Toshiba e-STUDIO256: no reading of its own, so it is read as any Toshiba model
    /// (ToshibaDefaultEngine2).
    /// </summary>
    class ToshibaeStudio256 : ToshibaDefaultEngine2
    {
        public ToshibaeStudio256(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
