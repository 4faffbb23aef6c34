using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    /// <summary>
    /// Ricoh SP C252SF: MFP of the SP C252 series, read as the SP C252DN.
    /// </summary>
    class RicohSPC252SF : RicohSPC252DN
    {
        public RicohSPC252SF(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
