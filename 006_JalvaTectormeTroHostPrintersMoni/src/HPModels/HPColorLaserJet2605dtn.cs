using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// HP Color LaserJet 2605dtn: the 2605dn with an extra tray, read the same way.
    /// </summary>
    class HPColorLaserJet2605dtn : HPColorLaserJet2605dn
    {
        public HPColorLaserJet2605dtn(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
