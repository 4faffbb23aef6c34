using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// HP Officejet Pro X576dw MFP: same engine as the X551dw, read the same way.
    /// </summary>
    class HPOfficejetProX576dw : HPOfficeJetProX551dw
    {
        public HPOfficejetProX576dw(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
