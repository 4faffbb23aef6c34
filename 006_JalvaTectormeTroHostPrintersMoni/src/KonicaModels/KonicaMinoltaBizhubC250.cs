using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.KonicaModels
{
    /// <summary>
    /// Konica Minolta bizhub C250: no reading of its own, so it is read as any Konica Minolta model
    /// (KonicaDefaultEngine).
    /// </summary>
    class KonicaMinoltaBizhubC250 : KonicaDefaultEngine
    {
        public KonicaMinoltaBizhubC250(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
