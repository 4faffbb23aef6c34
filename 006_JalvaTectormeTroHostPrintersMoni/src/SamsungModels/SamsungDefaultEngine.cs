using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SamsungModels
{
    /// <summary>
    /// Shared Samsung reader: the Samsung counter table and Printer MIB supplies of
    /// SamsungStatistics. Models hand their counters to it, and the factory uses it for models
    /// with no reading of their own.
    /// </summary>
    public class SamsungDefaultEngine : SamsungStatistics
    {
        public SamsungDefaultEngine(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }
    }
}
