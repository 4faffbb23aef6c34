using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SamsungModels
{
    /// <summary>
    /// Samsung CLP-775 behind a USB print server: read as the CLP-775 on the network.
    /// </summary>
    class SamsungCLP755_SnmpUsb : SamsungCLP755
    {
        public SamsungCLP755_SnmpUsb(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
