using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.ToshibaModels
{
    /// <summary>
    /// Toshiba e-STUDIO856: no reading of its own, so it is read as any Toshiba model
    /// (ToshibaDefaultEngine2).
    /// </summary>
    class ToshibaeStudio856 : ToshibaDefaultEngine2
    {
        public ToshibaeStudio856(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
