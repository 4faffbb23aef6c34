using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    /// <summary>
    /// Ricoh MP 9002: no reading of its own, so it is read as any Ricoh model.
    /// </summary>
    class RicohMP9002 : RicohDefaultModel
    {
        public RicohMP9002(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
