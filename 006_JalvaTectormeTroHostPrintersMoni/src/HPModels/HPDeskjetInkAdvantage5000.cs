using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// HP DeskJet Ink Advantage 5000: no reading of its own, so it is read as any HP model
    /// (HPDefaultModel).
    /// </summary>
    class HPDeskjetInkAdvantage5000 : HPDefaultModel
    {
        public HPDeskjetInkAdvantage5000(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
