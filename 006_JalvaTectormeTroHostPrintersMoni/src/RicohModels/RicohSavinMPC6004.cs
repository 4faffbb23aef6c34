using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    /// <summary>
    /// Savin MP C6004 (Ricoh): no reading of its own, so it is read as any Ricoh model.
    /// </summary>
    class RicohSavinMPC6004 : RicohDefaultModel
    {
        public RicohSavinMPC6004(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
