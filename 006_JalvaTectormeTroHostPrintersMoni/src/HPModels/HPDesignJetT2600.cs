using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// HP DesignJet T2600: same family as the T2530, read the same way.
    /// </summary>
    class HPDesignJetT2600 : HPDesignJetT2530
    {
        public HPDesignJetT2600(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
