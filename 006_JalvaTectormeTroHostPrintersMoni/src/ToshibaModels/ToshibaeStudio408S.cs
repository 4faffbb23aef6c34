using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.ToshibaModels
{
    /// <summary>
    /// Toshiba e-STUDIO408S: no reading of its own, so it is read as any Toshiba model
    /// (ToshibaDefaultEngine2).
    /// </summary>
    class ToshibaeStudio408S : ToshibaDefaultEngine2
    {
        public ToshibaeStudio408S(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
