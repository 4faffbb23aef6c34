using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    /// <summary>
    /// Ricoh Pro 8100S: same series as the Pro 8110, read the same way.
    /// </summary>
    class RicohPro8100S : RicohPro8110
    {
        public RicohPro8100S(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
