using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    /// <summary>
    /// Ricoh wide-format (plotter) family: no reading of its own, so it is read as any Ricoh model;
    /// the MP W models add their counters on top of it.
    /// </summary>
    class RicohPlotter : RicohDefaultModel
    {
        public RicohPlotter(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
