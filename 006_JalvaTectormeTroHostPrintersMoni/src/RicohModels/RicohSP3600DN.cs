using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    /// <summary>
    /// Ricoh SP 3600DN: printer of the SP 3600/3610 series, read as the SP 3610SF.
    /// </summary>
    class RicohSP3600DN : RicohSP3610SF
    {
        public RicohSP3600DN(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
