using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SamsungModels
{
    /// <summary>
    /// Samsung M4530ND behind a USB print server: read as the M4530ND.
    /// </summary>
    class SamsungM4530ND_SnmpUsb : SamsungM4530ND
    {
        public SamsungM4530ND_SnmpUsb(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
