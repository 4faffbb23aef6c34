using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.OkidataModels
{
    /// <summary>
    /// Oki MC361 and MC362: no reading of their own, so they are read as any Oki model
    /// (OkidataDefaultModel).
    /// </summary>
    class MC362 : OkidataDefaultModel
    {
        public MC362(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
