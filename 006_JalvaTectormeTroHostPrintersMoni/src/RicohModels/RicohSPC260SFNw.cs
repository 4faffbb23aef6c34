using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    /// <summary>
    /// Ricoh SP C260SFNw: same series as the SP C262SFNw, read the same way.
    /// </summary>
    class RicohSPC260SFNw : RicohSPC262SFNw
    {
        public RicohSPC260SFNw(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
