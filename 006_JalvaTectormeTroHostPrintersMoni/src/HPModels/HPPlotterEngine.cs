using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// Shared reader for DesignJet plotters of the T2300 generation: supplies from the Printer MIB
    /// with the HP cartridge serials, counters from the plotter's open usage XML.
    /// </summary>
    public class HPPlotterEngine : DesignJetT2300
    {
        public HPPlotterEngine(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
