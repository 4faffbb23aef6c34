using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SatoModels
{
    /// <summary>
    /// Sato WS2 series (WS208): no reading of its own, so it is read as any Sato model.
    /// </summary>
    class SatoWS208 : SatoDefaultModel
    {
        public SatoWS208(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
