using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    /// <summary>
    /// Ricoh SP 4520DN: no reading of its own, so it is read as any Ricoh model.
    /// </summary>
    class RicohSP4520dn : RicohDefaultModel
    {
        public RicohSP4520dn(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
