using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    /// <summary>
    /// Ricoh SP 4510DN: no reading of its own, so it is read as any Ricoh model.
    /// </summary>
    class RicohSP4510DN : RicohDefaultModel
    {
        public RicohSP4510DN(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
