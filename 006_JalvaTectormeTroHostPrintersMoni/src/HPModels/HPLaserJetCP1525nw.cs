using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// HP LaserJet CP1525nw: no reading of its own, so it is read as any HP model (HPDefaultModel).
    /// </summary>
    class HPLaserJetCP1525nw : HPDefaultModel
    {
        public HPLaserJetCP1525nw(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
