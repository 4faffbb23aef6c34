using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    /// <summary>
    /// Shared Ricoh reader that other models and the Infotec ones hand their counters to:
    /// the Ricoh counter table and toner table reading of RicohStatistics.
    /// </summary>
    public class RicohDefaultEngine : RicohStatistics
    {
        public RicohDefaultEngine(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }
    }
}
