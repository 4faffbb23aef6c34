using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// HP Color LaserJet 4650: same family as the 4600, read the same way.
    /// </summary>
    class HPColorLaserJet4650 : HPColorLaserJet4600
    {
        public HPColorLaserJet4650(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
