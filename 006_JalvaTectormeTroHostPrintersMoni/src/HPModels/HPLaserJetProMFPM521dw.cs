using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// HP LaserJet Pro MFP M521dw: the wireless M521, read as the M521dn.
    /// </summary>
    class HPLaserJetProMFPM521dw : HPLaserJetProMFPM521dn
    {
        public HPLaserJetProMFPM521dw(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
