using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    /// <summary>
    /// Savin C4040 (Ricoh): no reading of its own, so it is read as any Ricoh model.
    /// </summary>
    class RicohSavinC4040 : RicohDefaultModel
    {
        public RicohSavinC4040(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
