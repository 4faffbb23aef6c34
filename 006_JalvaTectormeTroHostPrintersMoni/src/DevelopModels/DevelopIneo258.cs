using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.KonicaModels;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.DevelopModels
{
    /// <summary>
    /// Develop ineo+ 258: same series as the bizhub C308, read the same way.
    /// </summary>
    class DevelopIneo258 : MinoltaBizhubC308
    {
        public DevelopIneo258(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
