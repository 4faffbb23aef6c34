using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    /// <summary>
    /// Ricoh SP 4510SF: MFP of the SP 4510 series, read as the SP 4510DN.
    /// </summary>
    class RicohSP4510SF : RicohSP4510DN
    {
        public RicohSP4510SF(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
