using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    /// <summary>
    /// Ricoh SP 5210SR: no reading of its own, so it is read as any Ricoh model.
    /// </summary>
    class RicohSP5210sr : RicohDefaultModel
    {
        public RicohSP5210sr(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
