using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    /// <summary>
    /// Ricoh MP 5200DN: no reading of its own, so it is read as any Ricoh model.
    /// </summary>
    class RicohMP5200DN : RicohDefaultModel
    {
        public RicohMP5200DN(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
