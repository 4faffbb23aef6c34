using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    /// <summary>
    /// Ricoh family with counter layout 15: no reading of its own, so it is read as any Ricoh
    /// model.
    /// </summary>
    class CounterType15 : RicohDefaultModel
    {
        public CounterType15(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
