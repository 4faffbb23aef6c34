using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    /// <summary>
    /// Brother MFC-J6920DW: same series as the MFC-J6520DW, read the same way.
    /// </summary>
    class MFCJ6920DW : MFCJ6520DW
    {
        public MFCJ6920DW(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
