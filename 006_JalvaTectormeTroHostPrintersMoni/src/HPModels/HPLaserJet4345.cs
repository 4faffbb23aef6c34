using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// HP LaserJet 4345 MFP: the M4345 reported under its older name, read the same way.
    /// </summary>
    class HPLaserJet4345 : HPLaserJetM4345
    {
        public HPLaserJet4345(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
