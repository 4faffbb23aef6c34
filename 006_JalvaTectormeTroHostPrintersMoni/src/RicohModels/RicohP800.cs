using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    /// <summary>
    /// Ricoh P 800: no reading of its own, so it is read as any Ricoh model.
    /// </summary>
    class RicohP800 : RicohDefaultModel
    {
        public RicohP800(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
