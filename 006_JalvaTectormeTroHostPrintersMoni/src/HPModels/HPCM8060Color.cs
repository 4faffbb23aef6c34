using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// HP CM8060 Color MFP: no reading of its own, so it is read as any HP model (HPDefaultModel).
    /// </summary>
    class HPCM8060Color : HPDefaultModel
    {
        public HPCM8060Color(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
