using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// HP LaserJet M3035 MFP: no reading of its own, so it is read as any HP model
    /// (HPDefaultModel).
    /// </summary>
    class HPLaserJetM3035 : HPDefaultModel
    {
        public HPLaserJetM3035(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
