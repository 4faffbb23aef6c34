using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.OkidataModels
{
    /// <summary>
    /// Oki CX3535 MFP: no reading of its own, so it is read as any Oki model (OkidataDefaultModel).
    /// </summary>
    class CX3535 : OkidataDefaultModel
    {
        public CX3535(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
