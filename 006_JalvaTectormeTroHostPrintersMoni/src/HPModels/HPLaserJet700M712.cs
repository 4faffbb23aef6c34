using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// HP LaserJet 700 M712: no reading of its own, so it is read as any HP model (HPDefaultModel).
    /// </summary>
    class HPLaserJet700M712 : HPDefaultModel
    {
        public HPLaserJet700M712(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
