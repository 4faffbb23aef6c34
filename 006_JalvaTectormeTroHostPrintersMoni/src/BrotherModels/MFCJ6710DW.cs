using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    /// <summary>
    /// Brother MFC-J6710DW: A3 inkjet of the MFC-J6520DW line, read the same way.
    /// </summary>
    class MFCJ6710DW : MFCJ6520DW
    {
        public MFCJ6710DW(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
