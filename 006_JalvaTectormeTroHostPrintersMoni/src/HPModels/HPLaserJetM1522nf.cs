using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// HP LaserJet M1522nf MFP: no reading of its own, so it is read as any HP model
    /// (HPDefaultModel).
    /// </summary>
    class HPLaserJetM1522nf : HPDefaultModel
    {
        public HPLaserJetM1522nf(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
