using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    /// <summary>
    /// Ricoh SP C842DN: no reading of its own, so it is read as any Ricoh model.
    /// </summary>
    class RicohSPC842DN : RicohDefaultModel
    {
        public RicohSPC842DN(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
