using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.ToshibaModels
{
    /// <summary>
    /// Toshiba e-STUDIO2050c: no reading of its own, so it is read as any Toshiba model
    /// (ToshibaDefaultEngine2).
    /// </summary>
    class ToshibaeStudio2050c : ToshibaDefaultEngine2
    {
        public ToshibaeStudio2050c(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
