using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    /// <summary>
    /// Ricoh MP 4001: successor of the MP 4000 in the same series, read the same way.
    /// </summary>
    class RicohMP4001 : RicohMP4000
    {
        public RicohMP4001(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
