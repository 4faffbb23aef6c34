using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// HP Color LaserJet 3800: no reading of its own, so it is read as any HP model
    /// (HPDefaultModel).
    /// </summary>
    class HPColorLaserJet3800 : HPDefaultModel
    {
        public HPColorLaserJet3800(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
