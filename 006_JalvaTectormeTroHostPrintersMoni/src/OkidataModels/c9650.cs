using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.OkidataModels
{
    /// <summary>
    /// Oki C9650: same series as the C9850, read the same way.
    /// </summary>
    class c9650 : OkidataC9850
    {
        public c9650(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
