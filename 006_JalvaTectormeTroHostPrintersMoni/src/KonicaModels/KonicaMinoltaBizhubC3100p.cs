using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.KonicaModels
{
    /// <summary>
    /// Konica Minolta bizhub C3100P: no reading of its own, so it is read as any Konica Minolta
    /// model (KonicaDefaultEngine).
    /// </summary>
    class KonicaMinoltaBizhubC3100p : KonicaDefaultEngine
    {
        public KonicaMinoltaBizhubC3100p(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
