using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    /// <summary>
    /// Brother MFC-J6925DW: same series as the MFC-J6520DW, read the same way.
    /// </summary>
    class MFCJ6925DW : MFCJ6520DW
    {
        public MFCJ6925DW(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
