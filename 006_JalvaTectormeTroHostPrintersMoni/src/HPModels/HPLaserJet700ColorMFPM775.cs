using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// HP LaserJet 700 color MFP M775: no reading of its own, so it is read as any HP model
    /// (HPDefaultModel).
    /// </summary>
    class HPLaserJet700ColorMFPM775 : HPDefaultModel
    {
        public HPLaserJet700ColorMFPM775(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
