using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    /// <summary>
    /// Ricoh Aficio MP C3002: same series as the MP C3502, read the same way.
    /// </summary>
    class RicohMPC3002 : RicohAficioMPC3502
    {
        public RicohMPC3002(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
