using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// HP DesignJet T7200: read by the shared plotter engine.
    /// </summary>
    class HPDesignJetT7200 : HPPlotterEngine
    {
        public HPDesignJetT7200(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
