using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    /// <summary>
    /// Brother MFC-9330CDW: no reading of its own, so it is read as any Brother model
    /// (BrotherDefaultModel).
    /// </summary>
    class MFC9330CDW : BrotherDefaultModel
    {
        public MFC9330CDW(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
