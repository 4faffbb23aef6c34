using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    /// <summary>
    /// Ricoh MP C306Z: no reading of its own, so it is read as any Ricoh model.
    /// </summary>
    class RicohMPC306Z : RicohDefaultModel
    {
        public RicohMPC306Z(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
