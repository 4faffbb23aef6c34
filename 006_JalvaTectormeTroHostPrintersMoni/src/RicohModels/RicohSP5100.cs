using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    /// <summary>
    /// Ricoh SP 5100 (also reported as "RFG Network Printer"): no reading of its own, so it is read
    /// as any Ricoh model.
    /// </summary>
    class RicohSP5100 : RicohDefaultModel
    {
        public RicohSP5100(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
