using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// HP Color LaserJet CM2320 MFP: no reading of its own, so it is read as any HP model
    /// (HPDefaultModel).
    /// </summary>
    class HPColorLaserJetCM2320 : HPDefaultModel
    {
        public HPColorLaserJetCM2320(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
