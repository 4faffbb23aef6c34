using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// HP Color LaserJet MFP E87660: the E87660 without the Flow options, read the same way.
    /// </summary>
    class HPColorLaserJetMFPE87660 : HPColorLaserJetFlowE87660
    {
        public HPColorLaserJetMFPE87660(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
