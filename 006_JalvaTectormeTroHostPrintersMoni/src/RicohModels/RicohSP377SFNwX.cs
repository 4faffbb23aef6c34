using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    /// <summary>
    /// Ricoh SP 377SFNwX: MFP of the SP 377 series, read as the SP 377DNwX.
    /// </summary>
    class RicohSP377SFNwX : RicohSP377DNwX
    {
        public RicohSP377SFNwX(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
