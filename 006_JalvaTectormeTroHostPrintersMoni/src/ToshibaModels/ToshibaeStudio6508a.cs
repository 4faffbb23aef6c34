using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.ToshibaModels
{
    /// <summary>
    /// Toshiba e-STUDIO6508A: no reading of its own, so it is read as any Toshiba model
    /// (ToshibaDefaultEngine2).
    /// </summary>
    class ToshibaeStudio6508a : ToshibaDefaultEngine2
    {
        public ToshibaeStudio6508a(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
