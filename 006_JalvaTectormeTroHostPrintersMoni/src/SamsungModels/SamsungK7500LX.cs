using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SamsungModels
{
    /// <summary>
    /// Samsung K7500LX: black and white model of the X7500LX series, read the same way.
    /// </summary>
    class SamsungK7500LX : SamsungX7500LX
    {
        public SamsungK7500LX(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
