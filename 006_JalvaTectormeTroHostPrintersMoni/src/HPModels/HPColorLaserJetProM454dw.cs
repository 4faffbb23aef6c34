using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// HP Color LaserJet Pro M454dw: the wireless M454, read as the M454dn.
    /// </summary>
    class HPColorLaserJetProM454dw : HPColorLaserJetProM454dn
    {
        public HPColorLaserJetProM454dw(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
