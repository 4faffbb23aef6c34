using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// HP Color LaserJet CP1515n: no reading of its own, so it is read as any HP model
    /// (HPDefaultModel).
    /// </summary>
    class HPColorLaserJetCP1515n : HPDefaultModel
    {
        public HPColorLaserJetCP1515n(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
