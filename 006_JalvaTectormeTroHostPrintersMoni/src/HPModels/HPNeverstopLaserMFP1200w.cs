using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// HP Neverstop Laser MFP 1200w: no reading of its own, so it is read as any HP model
    /// (HPDefaultModel).
    /// </summary>
    class HPNeverstopLaserMFP1200w : HPDefaultModel
    {
        public HPNeverstopLaserMFP1200w(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
