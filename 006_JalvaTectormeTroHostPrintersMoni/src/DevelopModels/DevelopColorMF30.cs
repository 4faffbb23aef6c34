using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.KonicaModels;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.DevelopModels
{
    /// <summary>
    /// Develop Color MF30-1: no reading of its own, so it is read as any Develop model.
    /// </summary>
    class DevelopColorMF30 : DevelopDefaultEngine
    {
        public DevelopColorMF30(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
