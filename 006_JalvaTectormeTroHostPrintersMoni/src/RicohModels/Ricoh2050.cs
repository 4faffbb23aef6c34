using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    /// <summary>
    /// Ricoh Aficio 2050: no reading of its own, so it is read as any Ricoh model.
    /// </summary>
    class Ricoh2050 : RicohDefaultModel
    {
        public Ricoh2050(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
