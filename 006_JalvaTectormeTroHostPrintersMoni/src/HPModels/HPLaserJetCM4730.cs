using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// HP Color LaserJet 4730 MFP: no reading of its own, so it is read as any HP model
    /// (HPDefaultModel).
    /// </summary>
    class HPLaserJetCM4730 : HPDefaultModel
    {
        public HPLaserJetCM4730(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
