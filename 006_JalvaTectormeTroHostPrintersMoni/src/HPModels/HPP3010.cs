using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// HP LaserJet P3010: no reading of its own, so it is read as any HP model (HPDefaultModel).
    /// </summary>
    class HPP3010 : HPDefaultModel
    {
        public HPP3010(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
