using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// HP Color LaserJet CP6015 reported without a variant suffix: read as the CP6015.
    /// </summary>
    class HPLaserJetcp6015 : HPColorLaserJetCP6015
    {
        public HPLaserJetcp6015(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
