using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// HP LaserJet Flow MFP M630: the M630 MFP with the Flow options, read the same way.
    /// </summary>
    class HPLaserJetFlowMFPM630 : HPLaserjetMFPM630
    {
        public HPLaserJetFlowMFPM630(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
