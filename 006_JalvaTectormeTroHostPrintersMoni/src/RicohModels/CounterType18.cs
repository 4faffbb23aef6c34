using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    /// <summary>
    /// Ricoh family with counter layout 18: no reading of its own, so it is read as any Ricoh
    /// model.
    /// </summary>
    class CounterType18 : RicohDefaultModel
    {
        public CounterType18(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
