using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    /// <summary>
    /// Ricoh MP C3503: no reading of its own, so it is read as any Ricoh model.
    /// </summary>
    class RicohMPC3503 : RicohDefaultModel
    {
        public RicohMPC3503(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
