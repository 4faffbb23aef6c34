using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    /// <summary>
    /// Ricoh model with no reading of its own: counters from the Ricoh counter table and
    /// supplies from the Printer MIB corrected by the Ricoh toner table (RicohStatistics).
    /// </summary>
    public class RicohDefaultModel : RicohStatistics
    {
        public RicohDefaultModel(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }
    }
}
