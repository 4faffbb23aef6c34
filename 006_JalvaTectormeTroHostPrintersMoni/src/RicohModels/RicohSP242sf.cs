using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    /// <summary>
    /// Ricoh SP 242SF: no reading of its own, so it is read as any Ricoh model.
    /// </summary>
    class RicohSP242sf : RicohDefaultModel
    {
        public RicohSP242sf(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
