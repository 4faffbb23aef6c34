using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// HP Color LaserJet CM4540 MFP: no reading of its own, so it is read as any HP model
    /// (HPDefaultModel).
    /// </summary>
    class HPColorLaserjetCM4540 : HPDefaultModel
    {
        public HPColorLaserjetCM4540(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
