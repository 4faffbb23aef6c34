using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    /// <summary>
    /// Ricoh MP C307: no reading of its own, so it is read as any Ricoh model.
    /// </summary>
    class RicohMPC307 : RicohDefaultModel
    {
        public RicohMPC307(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
