using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    /// <summary>
    /// Brother MFC-J4310DW: no reading of its own, so it is read as any Brother model
    /// (BrotherDefaultModel).
    /// </summary>
    class MFCJ4310DW : BrotherDefaultModel
    {
        public MFCJ4310DW(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
