using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.ToshibaModels
{
    /// <summary>
    /// Toshiba e-STUDIO2550c: same series as the e-STUDIO2555c, read the same way.
    /// </summary>
    class ToshibaeStudio2550C : ToshibaeStudio2555c
    {
        public ToshibaeStudio2550C(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
