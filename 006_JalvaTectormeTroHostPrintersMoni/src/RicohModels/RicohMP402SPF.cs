using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    /// <summary>
    /// Ricoh MP 402SPF: no reading of its own, so it is read as any Ricoh model.
    /// </summary>
    class RicohMP402SPF : RicohDefaultModel
    {
        public RicohMP402SPF(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
