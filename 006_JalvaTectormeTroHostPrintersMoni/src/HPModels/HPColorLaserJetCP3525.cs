using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// HP Color LaserJet CP3525: no reading of its own, so it is read as any HP model
    /// (HPDefaultModel).
    /// </summary>
    class HPColorLaserJetCP3525 : HPDefaultModel
    {
        public HPColorLaserJetCP3525(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
