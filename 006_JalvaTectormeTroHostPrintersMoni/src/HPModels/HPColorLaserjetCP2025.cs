using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// HP Color LaserJet CP2025 reported without a variant suffix: read as the CP2025dn.
    /// </summary>
    class HPColorLaserjetCP2025 : HPColorLaserJetCP2025dn
    {
        public HPColorLaserjetCP2025(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
