using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    /// <summary>
    /// Brother DCP-L6600DW: same series as the MFC-L6800DW, read the same way.
    /// </summary>
    class DCPL6600DW : MFCL6800DW
    {
        public DCPL6600DW(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
