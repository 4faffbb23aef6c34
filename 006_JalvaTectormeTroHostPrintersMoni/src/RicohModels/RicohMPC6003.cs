using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    /// <summary>
    /// Ricoh MP C6003: no reading of its own, so it is read as any Ricoh model.
    /// </summary>
    class RicohMPC6003 : RicohDefaultModel
    {
        public RicohMPC6003(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
