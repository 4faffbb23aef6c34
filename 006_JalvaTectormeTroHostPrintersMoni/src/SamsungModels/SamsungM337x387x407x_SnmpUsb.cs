using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SamsungModels
{
    /// <summary>
    /// Samsung M337x, M387x and M407x behind a USB print server: same series as the
    /// M332x/M382x/M402x, read the same way.
    /// </summary>
    class SamsungM337x387x407x_SnmpUsb : SamsungM332x382x402x_SnmpUsb
    {
        public SamsungM337x387x407x_SnmpUsb(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
