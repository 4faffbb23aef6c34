using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    /// <summary>
    /// Brother MFC-J430W: no reading of its own, so it is read as any Brother model
    /// (BrotherDefaultModel).
    /// </summary>
    class MFCJ430W : BrotherDefaultModel
    {
        public MFCJ430W(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
