using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// HP LaserJet 500 color M551 behind a USB print server: read as the 500 color.
    /// </summary>
    class HPLaserjet500ColorM551_SnmpUsb : HPLaserjet500Color
    {
        public HPLaserjet500ColorM551_SnmpUsb(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
