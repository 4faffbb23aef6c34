using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// HP LaserJet M1536dnf MFP: no reading of its own, so it is read as any HP model
    /// (HPDefaultModel).
    /// </summary>
    class HPLaserJetM1536dnf : HPDefaultModel
    {
        public HPLaserJetM1536dnf(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
