using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    /// <summary>
    /// Ricoh Pro 8200s: no reading of its own, so it is read as any Ricoh model.
    /// </summary>
    class RicohPro8200s : RicohDefaultModel
    {
        public RicohPro8200s(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
