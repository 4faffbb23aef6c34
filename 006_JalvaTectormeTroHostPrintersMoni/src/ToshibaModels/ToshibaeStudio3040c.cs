using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.ToshibaModels
{
    /// <summary>
    /// Toshiba e-STUDIO3040c: same series as the e-STUDIO2540c, read the same way.
    /// </summary>
    class ToshibaeStudio3040c : ToshibaeStudio2540c
    {
        public ToshibaeStudio3040c(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
