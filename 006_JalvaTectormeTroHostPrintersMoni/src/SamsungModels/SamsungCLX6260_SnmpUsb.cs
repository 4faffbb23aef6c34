using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SamsungModels
{
    /// <summary>
    /// Samsung CLX-6260 behind a USB print server: read as the CLX-6260.
    /// </summary>
    class SamsungCLX6260_SnmpUsb : SamsungCLX6260
    {
        public SamsungCLX6260_SnmpUsb(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
