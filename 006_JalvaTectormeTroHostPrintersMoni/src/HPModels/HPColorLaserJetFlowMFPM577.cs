using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// HP Color LaserJet Flow MFP M577: the M577 MFP with the Flow options, read the same way.
    /// </summary>
    class HPColorLaserJetFlowMFPM577 : HPColorLaserJetMFPM577
    {
        public HPColorLaserJetFlowMFPM577(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
