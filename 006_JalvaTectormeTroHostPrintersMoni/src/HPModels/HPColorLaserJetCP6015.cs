using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// HP Color LaserJet CP6015 (n, dn, de): no reading of its own, so it is read as any HP model
    /// (HPDefaultModel).
    /// </summary>
    class HPColorLaserJetCP6015 : HPDefaultModel
    {
        public HPColorLaserJetCP6015(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
