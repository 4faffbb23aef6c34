using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    /// <summary>
    /// Ricoh MP W3601: wide-format model of the MP W2401 series, read the same way.
    /// </summary>
    class RicohW3601 : RicohAficioMPW2401
    {
        public RicohW3601(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
