using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SamsungModels
{
    /// <summary>
    /// Samsung K7400LX: black and white model of the X7400LX series, read the same way.
    /// </summary>
    class SamsungK7400LX : SamsungX7400LX
    {
        public SamsungK7400LX(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
