using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.ToshibaModels
{
    /// <summary>
    /// Toshiba e-STUDIO457: successor in the e-STUDIO456 series, read the same way.
    /// </summary>
    class ToshibaeStudio457 : ToshibaeStudio456
    {
        public ToshibaeStudio457(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
