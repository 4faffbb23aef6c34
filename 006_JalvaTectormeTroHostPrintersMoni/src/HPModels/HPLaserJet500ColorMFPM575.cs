using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// HP LaserJet 500 color MFP M575: no reading of its own, so it is read as any HP model
    /// (HPDefaultModel).
    /// </summary>
    class HPLaserJet500ColorMFPM575 : HPDefaultModel
    {
        public HPLaserJet500ColorMFPM575(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
