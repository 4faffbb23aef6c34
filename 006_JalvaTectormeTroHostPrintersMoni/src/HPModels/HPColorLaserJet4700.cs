using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// HP Color LaserJet 4700: no reading of its own, so it is read as any HP model
    /// (HPDefaultModel).
    /// </summary>
    class HPColorLaserJet4700 : HPDefaultModel
    {
        public HPColorLaserJet4700(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
