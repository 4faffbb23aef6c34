using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    /// <summary>
    /// Ricoh Pro 8110: no reading of its own, so it is read as any Ricoh model.
    /// </summary>
    class RicohPro8110 : RicohDefaultModel
    {
        public RicohPro8110(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
