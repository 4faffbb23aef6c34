using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// HP LaserJet M3027 MFP: no reading of its own, so it is read as any HP model
    /// (HPDefaultModel).
    /// </summary>
    class HPLaserJetM3027 : HPDefaultModel
    {
        public HPLaserJetM3027(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
