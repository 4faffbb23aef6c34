using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// HP Color LaserJet CM1312nfi MFP: no reading of its own, so it is read as any HP model
    /// (HPDefaultModel).
    /// </summary>
    class HPColorLaserJetCM1312nfi : HPDefaultModel
    {
        public HPColorLaserJetCM1312nfi(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
