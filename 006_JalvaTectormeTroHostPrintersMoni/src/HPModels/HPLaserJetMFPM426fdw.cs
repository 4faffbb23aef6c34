using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// HP LaserJet Pro MFP M426fdw: the fax version of the M426dw, read the same way.
    /// </summary>
    class HPLaserJetMFPM426fdw : HPLaserJetMFPM426dw
    {
        public HPLaserJetMFPM426fdw(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
