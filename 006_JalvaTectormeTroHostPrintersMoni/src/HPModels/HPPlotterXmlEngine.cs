using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// Shared reader for DesignJet plotters that publish their counters and consumables as XML
    /// (the T1530 pages).
    /// </summary>
    class HPPlotterXmlEngine : HPDesignjetT1530
    {
        public HPPlotterXmlEngine(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
