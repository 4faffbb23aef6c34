using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// HP DesignJet T730: same family as the DesignJet T530, read the same way.
    /// </summary>
    class HPDesignJetT730 : DesignJetT530
    {
        public HPDesignJetT730(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
