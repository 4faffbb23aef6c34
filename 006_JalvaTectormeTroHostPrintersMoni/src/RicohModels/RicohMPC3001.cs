using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    /// <summary>
    /// Ricoh MP C3001: no reading of its own, so it is read as any Ricoh model.
    /// </summary>
    class RicohMPC3001 : RicohDefaultModel
    {
        public RicohMPC3001(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
