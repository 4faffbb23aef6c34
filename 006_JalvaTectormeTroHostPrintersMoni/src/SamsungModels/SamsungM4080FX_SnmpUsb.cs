using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SamsungModels
{
    /// <summary>
    /// Samsung M4080FX behind a USB print server: read as the M4080FX.
    /// </summary>
    class SamsungM4080FX_SnmpUsb : SamsungM4080FX
    {
        public SamsungM4080FX_SnmpUsb(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
