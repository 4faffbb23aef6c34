using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SamsungModels
{
    /// <summary>
    /// Samsung M5360RX behind a USB print server: read as the M5360RX.
    /// </summary>
    class SamsungM5360RX_SnmpUsb : SamsungM5360RX
    {
        public SamsungM5360RX_SnmpUsb(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
