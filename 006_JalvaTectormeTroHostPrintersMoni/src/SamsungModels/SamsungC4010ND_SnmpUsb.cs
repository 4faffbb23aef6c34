using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SamsungModels
{
    /// <summary>
    /// Samsung C4010ND behind a USB print server: read as the C4010ND.
    /// </summary>
    class SamsungC4010ND_SnmpUsb : SamsungC4010ND
    {
        public SamsungC4010ND_SnmpUsb(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
