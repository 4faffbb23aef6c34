using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    /// <summary>
    /// Ricoh Aficio 2030: no reading of its own, so it is read as any Ricoh model.
    /// </summary>
    class Ricoh2030 : RicohDefaultModel
    {
        public Ricoh2030(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
