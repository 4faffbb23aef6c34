using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    /// <summary>
    /// Ricoh MP 5002: no reading of its own, so it is read as any Ricoh model.
    /// </summary>
    class RicohMP5002 : RicohDefaultModel
    {
        public RicohMP5002(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
