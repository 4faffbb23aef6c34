using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    /// <summary>
    /// Ricoh MP C3003: same series as the MP C3503, read the same way.
    /// </summary>
    class RicohMPC3003 : RicohMPC3503
    {
        public RicohMPC3003(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
