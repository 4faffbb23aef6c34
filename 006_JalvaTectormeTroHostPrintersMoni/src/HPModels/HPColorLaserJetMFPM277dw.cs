using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// HP Color LaserJet Pro MFP M277dw: no reading of its own, so it is read as any HP model
    /// (HPDefaultModel).
    /// </summary>
    class HPColorLaserJetMFPM277dw : HPDefaultModel
    {
        public HPColorLaserJetMFPM277dw(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
