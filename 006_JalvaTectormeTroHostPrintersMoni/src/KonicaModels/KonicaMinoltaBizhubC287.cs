using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.KonicaModels
{
    /// <summary>
    /// Konica Minolta bizhub C287: no reading of its own, so it is read as any Konica Minolta model
    /// (KonicaDefaultEngine).
    /// </summary>
    class KonicaMinoltaBizhubC287 : KonicaDefaultEngine
    {
        public KonicaMinoltaBizhubC287(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
