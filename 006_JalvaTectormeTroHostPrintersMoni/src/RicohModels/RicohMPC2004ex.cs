using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    /// <summary>
    /// Ricoh MP C2004ex: no reading of its own, so it is read as any Ricoh model.
    /// </summary>
    class RicohMPC2004ex : RicohDefaultModel
    {
        public RicohMPC2004ex(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
