using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    /// <summary>
    /// Ricoh P C301W: no reading of its own, so it is read as any Ricoh model.
    /// </summary>
    class RicohPC301W : RicohDefaultModel
    {
        public RicohPC301W(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
