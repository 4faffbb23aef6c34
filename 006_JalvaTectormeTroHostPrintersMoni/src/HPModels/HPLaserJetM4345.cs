using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// HP LaserJet M4345 MFP: no reading of its own, so it is read as any HP model
    /// (HPDefaultModel).
    /// </summary>
    class HPLaserJetM4345 : HPDefaultModel
    {
        public HPLaserJetM4345(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
