using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BematechModels
{
    /// <summary>
    /// Bematech printer: no reading of its own, so it is read through the standard Printer MIB.
    /// </summary>
    class BematechDefaultModel : BematechStatistics
    {
        public BematechDefaultModel(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }
    }
}
