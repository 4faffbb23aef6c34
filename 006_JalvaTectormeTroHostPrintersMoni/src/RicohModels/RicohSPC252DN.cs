using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    /// <summary>
    /// Ricoh SP C252DN: no reading of its own, so it is read as any Ricoh model.
    /// </summary>
    class RicohSPC252DN : RicohDefaultModel
    {
        public RicohSPC252DN(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
