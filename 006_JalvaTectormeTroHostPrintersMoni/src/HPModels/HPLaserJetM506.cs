using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// HP LaserJet M506: no reading of its own, so it is read as any HP model (HPDefaultModel).
    /// </summary>
    class HPLaserJetM506 : HPDefaultModel
    {
        public HPLaserJetM506(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
