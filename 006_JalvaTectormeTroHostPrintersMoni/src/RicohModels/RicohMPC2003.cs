using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    /// <summary>
    /// Ricoh MP C2003: no reading of its own, so it is read as any Ricoh model.
    /// </summary>
    class RicohMPC2003 : RicohDefaultModel
    {
        public RicohMPC2003(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
