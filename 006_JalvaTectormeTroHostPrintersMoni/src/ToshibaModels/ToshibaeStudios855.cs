using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.ToshibaModels
{
    /// <summary>
    /// Toshiba e-STUDIO855: no reading of its own, so it is read as any Toshiba model
    /// (ToshibaDefaultEngine2).
    /// </summary>
    class ToshibaeStudios855 : ToshibaDefaultEngine2
    {
        public ToshibaeStudios855(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
