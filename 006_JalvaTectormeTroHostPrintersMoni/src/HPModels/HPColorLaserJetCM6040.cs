using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// HP Color LaserJet CM6040 MFP: no reading of its own, so it is read as any HP model
    /// (HPDefaultModel).
    /// </summary>
    class HPColorLaserJetCM6040 : HPDefaultModel
    {
        public HPColorLaserJetCM6040(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
