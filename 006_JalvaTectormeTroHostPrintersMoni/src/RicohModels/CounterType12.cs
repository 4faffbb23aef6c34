using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    /// <summary>
    /// Ricoh family with counter layout 12: no reading of its own, so it is read as any Ricoh
    /// model.
    /// </summary>
    class CounterType12 : RicohDefaultModel
    {
        public CounterType12(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
