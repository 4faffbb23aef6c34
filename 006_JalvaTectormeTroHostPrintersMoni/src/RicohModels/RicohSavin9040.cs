using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    /// <summary>
    /// Savin 9040 (Ricoh): no reading of its own, so it is read as any Ricoh model.
    /// </summary>
    class RicohSavin9040 : RicohDefaultModel
    {
        public RicohSavin9040(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
