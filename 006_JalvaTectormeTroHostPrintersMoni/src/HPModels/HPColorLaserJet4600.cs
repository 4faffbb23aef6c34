using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// HP Color LaserJet 4600: no reading of its own, so it is read as any HP model
    /// (HPDefaultModel).
    /// </summary>
    class HPColorLaserJet4600 : HPDefaultModel
    {
        public HPColorLaserJet4600(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
