using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// HP Color LaserJet CP3505: no reading of its own, so it is read as any HP model
    /// (HPDefaultModel).
    /// </summary>
    class HPColorLaserjetcp3505 : HPDefaultModel
    {
        public HPColorLaserjetcp3505(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
