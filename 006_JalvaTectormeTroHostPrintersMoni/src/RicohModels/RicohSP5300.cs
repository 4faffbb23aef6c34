using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    /// <summary>
    /// Ricoh SP 5300: no reading of its own, so it is read as any Ricoh model.
    /// </summary>
    class RicohSP5300 : RicohDefaultModel
    {
        public RicohSP5300(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
