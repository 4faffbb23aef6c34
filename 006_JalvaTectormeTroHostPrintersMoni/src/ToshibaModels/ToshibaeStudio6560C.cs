using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.ToshibaModels
{
    /// <summary>
    /// Toshiba e-STUDIO6560c: same series as the e-STUDIO6540c, read the same way.
    /// </summary>
    class ToshibaeStudio6560C : ToshibaeStudio6540c
    {
        public ToshibaeStudio6560C(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
