using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    /// <summary>
    /// Ricoh SP 221SF: no reading of its own, so it is read as any Ricoh model.
    /// </summary>
    class RicohSP221sf : RicohDefaultModel
    {
        public RicohSP221sf(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
