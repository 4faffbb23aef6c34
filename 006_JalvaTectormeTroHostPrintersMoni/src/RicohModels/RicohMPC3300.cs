using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    /// <summary>
    /// Ricoh MP C3300: no reading of its own, so it is read as any Ricoh model.
    /// </summary>
    class RicohMPC3300 : RicohDefaultModel
    {
        public RicohMPC3300(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
