using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    /// <summary>
    /// Ricoh MP 501: no reading of its own, so it is read as any Ricoh model.
    /// </summary>
    class RicohMP501 : RicohDefaultModel
    {
        public RicohMP501(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
