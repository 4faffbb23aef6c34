using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// HP LaserJet M4555 MFP: no reading of its own, so it is read as any HP model
    /// (HPDefaultModel).
    /// </summary>
    class HPLaserJetM4555 : HPDefaultModel
    {
        public HPLaserJetM4555(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
