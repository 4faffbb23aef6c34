using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    /// <summary>
    /// Brother MFC-J6510DW: A3 inkjet of the MFC-J6520DW line, read the same way.
    /// </summary>
    class MFC_J6510DW : MFCJ6520DW
    {
        public MFC_J6510DW(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
