using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// HP Laser 408dn: no reading of its own, so it is read as any HP model (HPDefaultModel).
    /// </summary>
    class HPLaser408dn : HPDefaultModel
    {
        public HPLaser408dn(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
