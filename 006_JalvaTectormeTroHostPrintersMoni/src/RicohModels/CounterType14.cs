using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    /// <summary>
    /// Ricoh family with counter layout 14: no reading of its own, so it is read as any Ricoh
    /// model.
    /// </summary>
    class CounterType14 : RicohDefaultModel
    {
        public CounterType14(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
