using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    /// <summary>
    /// Ricoh MP 4054: no reading of its own, so it is read as any Ricoh model.
    /// </summary>
    class RicohMp4054 : RicohDefaultModel
    {
        public RicohMp4054(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
