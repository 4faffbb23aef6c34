using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.OkidataModels
{
    /// <summary>
    /// Oki MC760: same generation as the MC860, read the same way.
    /// </summary>
    class MC760 : OkidataMC860
    {
        public MC760(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
