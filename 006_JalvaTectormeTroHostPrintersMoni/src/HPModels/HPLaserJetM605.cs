using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// HP LaserJet M605: same series as the M606, read the same way.
    /// </summary>
    class HPLaserJetM605 : HPLaserJetM606
    {
        public HPLaserJetM605(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
