using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// HP LaserJet 9050 MFP: same series as the 9040, read the same way.
    /// </summary>
    class HPLaserjet9050MFP : HPLaserJet9040
    {
        public HPLaserjet9050MFP(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
