using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// HP Color LaserJet 5550: no reading of its own, so it is read as any HP model
    /// (HPDefaultModel).
    /// </summary>
    class HPColorLaserJet5550 : HPDefaultModel
    {
        public HPColorLaserJet5550(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
