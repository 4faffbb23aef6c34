using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.OkidataModels
{
    /// <summary>
    /// Oki ES8473 MFP: no reading of its own, so it is read as any Oki model (OkidataDefaultModel).
    /// </summary>
    class ES8473 : OkidataDefaultModel
    {
        public ES8473(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
