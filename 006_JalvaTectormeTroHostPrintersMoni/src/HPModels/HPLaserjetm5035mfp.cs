using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// HP LaserJet M5035 MFP: no reading of its own, so it is read as any HP model
    /// (HPDefaultModel).
    /// </summary>
    class HPLaserjetm5035mfp : HPDefaultModel
    {
        public HPLaserjetm5035mfp(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
