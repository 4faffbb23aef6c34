using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// HP Color LaserJet Flow MFP M680: the M680 MFP with the Flow options, read the same way.
    /// </summary>
    class HPColorLaserJetFlowMFPM680 : HPColorLaserJetMFPM680
    {
        public HPColorLaserJetFlowMFPM680(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
