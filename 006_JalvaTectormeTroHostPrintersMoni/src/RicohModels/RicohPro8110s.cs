using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    /// <summary>
    /// Ricoh Pro 8110s and 8120s: the Pro 8110 with a different finisher, read the same way.
    /// </summary>
    class RicohPro8110s : RicohPro8110
    {
        public RicohPro8110s(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
