using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// HP LaserJet 4350: no reading of its own, so it is read as any HP model (HPDefaultModel).
    /// </summary>
    class HPLaserJet4350 : HPDefaultModel
    {
        public HPLaserJet4350(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
