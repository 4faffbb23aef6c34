using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// HP Color LaserJet 2605dn: no reading of its own, so it is read as any HP model
    /// (HPDefaultModel).
    /// </summary>
    class HPColorLaserJet2605dn : HPDefaultModel
    {
        public HPColorLaserJet2605dn(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
