using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// HP Color LaserJet MFP M476nw (also reported as LaserJet 200 color M251nw): read as the
    /// M476dw.
    /// </summary>
    class HPColorLaserjetMFPM476nw : HPColorLaserJetMFPM476dw
    {
        public HPColorLaserjetMFPM476nw(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
