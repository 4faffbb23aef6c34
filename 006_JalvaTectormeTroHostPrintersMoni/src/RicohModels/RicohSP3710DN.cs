using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    /// <summary>
    /// Ricoh SP 3710DN: printer of the SP 3710 series, read as the SP 3710SF.
    /// </summary>
    class RicohSP3710DN : RicohSP3710SF
    {
        public RicohSP3710DN(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
