using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.KonicaModels;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.DevelopModels
{
    /// <summary>
    /// Develop ineo+ 452: the bizhub C452 engine, read the same way.
    /// </summary>
    class DevelopIneo452 : BizhubC452
    {
        public DevelopIneo452(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
