using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.KonicaModels;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.DevelopModels
{
    /// <summary>
    /// Develop ineo devices are Konica Minolta bizhub engines: a model with no reading of its own
    /// is read as any Konica Minolta model (KonicaDefaultEngine).
    /// </summary>
    class DevelopDefaultEngine : KonicaDefaultEngine
    {
        public DevelopDefaultEngine(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
