using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.KonicaModels;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.DevelopModels
{
    /// <summary>
    /// Develop ineo+ 3351: no reading of its own, so it is read as any Develop model.
    /// </summary>
    class DevelopIneo3351 : DevelopDefaultEngine
    {
        public DevelopIneo3351(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
