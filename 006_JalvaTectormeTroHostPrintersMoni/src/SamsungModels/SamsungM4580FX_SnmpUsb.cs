using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SamsungModels
{
    /// <summary>
    /// Samsung M4580FX behind a USB print server: read as the M4580FX.
    /// </summary>
    class SamsungM4580FX_SnmpUsb : SamsungM4580FX
    {
        public SamsungM4580FX_SnmpUsb(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
