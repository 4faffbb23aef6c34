using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.OkidataModels
{
    /// <summary>
    /// Oki MB491: no reading of its own, so it is read as any Oki model (OkidataDefaultModel).
    /// </summary>
    class mb491 : OkidataDefaultModel
    {
        public mb491(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
