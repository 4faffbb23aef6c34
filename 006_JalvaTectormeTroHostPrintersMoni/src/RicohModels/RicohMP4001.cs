using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    /// <summary>
    /// Ricoh MP 4001: same series as the MP 4000, read the same way.
    /// </summary>
    class RicohMP4001 : RicohMP4000
    {
        public RicohMP4001(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
