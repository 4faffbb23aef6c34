using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// HP DesignJet T650: same family as the DesignJet T530, read the same way.
    /// </summary>
    class HPDesignJetT650 : DesignJetT530
    {
        public HPDesignJetT650(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
