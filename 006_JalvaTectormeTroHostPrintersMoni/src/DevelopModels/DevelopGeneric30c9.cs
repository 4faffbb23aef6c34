using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.KonicaModels;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.DevelopModels
{
    /// <summary>
    /// Develop generic 30C-9 (ineo+ 308): the bizhub C308 engine, read the same way.
    /// </summary>
    class DevelopGeneric30c9 : MinoltaBizhubC308
    {
        public DevelopGeneric30c9(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
