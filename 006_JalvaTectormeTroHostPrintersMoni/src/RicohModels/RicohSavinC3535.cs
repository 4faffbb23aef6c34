using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    /// <summary>
    /// Savin C3535 (Ricoh): no reading of its own, so it is read as any Ricoh model.
    /// </summary>
    class RicohSavinC3535 : RicohDefaultModel
    {
        public RicohSavinC3535(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
