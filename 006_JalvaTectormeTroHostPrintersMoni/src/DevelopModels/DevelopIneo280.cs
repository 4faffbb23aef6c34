using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.KonicaModels;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.DevelopModels
{
    /// <summary>
    /// Develop ineo+ 280: the bizhub C280 engine, read the same way.
    /// </summary>
    class DevelopIneo280 : BizhubC280
    {
        public DevelopIneo280(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
