using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// HP Laser MFP 432fdn: no reading of its own, so it is read as any HP model (HPDefaultModel).
    /// </summary>
    class HPLaserMFP432FDN : HPDefaultModel
    {
        public HPLaserMFP432FDN(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
