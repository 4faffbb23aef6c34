using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.ToshibaModels
{
    /// <summary>
    /// Toshiba e-STUDIO385s, 305cs and 305cp: no reading of their own, so they are read as any
    /// Toshiba model (ToshibaDefaultEngine2).
    /// </summary>
    class ToshibaeStudio385s : ToshibaDefaultEngine2
    {
        public ToshibaeStudio385s(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
