using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// HP Color LaserJet Pro M454dn: no reading of its own, so it is read as any HP model
    /// (HPDefaultModel).
    /// </summary>
    class HPColorLaserJetProM454dn : HPDefaultModel
    {
        public HPColorLaserJetProM454dn(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
