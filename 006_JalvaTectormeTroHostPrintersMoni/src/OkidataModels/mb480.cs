using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.OkidataModels
{
    /// <summary>
    /// Oki MB480: no reading of its own, so it is read as any Oki model (OkidataDefaultModel).
    /// </summary>
    class mb480 : OkidataDefaultModel
    {
        public mb480(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
