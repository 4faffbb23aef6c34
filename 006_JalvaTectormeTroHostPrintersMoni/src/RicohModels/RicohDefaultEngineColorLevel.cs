using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    /// <summary>
    /// The shared Ricoh reader under the name the test bench gives it for colour models: the
    /// counter table of RicohStatistics and its toner tables, whose levels (black, cyan, magenta,
    /// yellow) it reads from the Ricoh toner table after the Printer-MIB level.
    /// </summary>
    public class RicohDefaultEngineColorLevel : RicohDefaultEngine
    {
        public RicohDefaultEngineColorLevel(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
