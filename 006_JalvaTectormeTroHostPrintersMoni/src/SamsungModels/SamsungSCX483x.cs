using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SamsungModels
{
    /// <summary>
    /// Samsung SCX-483x: same series as the SCX-483x/5x3x, read the same way.
    /// </summary>
    class SamsungSCX483x : SamsungSCX483x5x3x
    {
        public SamsungSCX483x(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
