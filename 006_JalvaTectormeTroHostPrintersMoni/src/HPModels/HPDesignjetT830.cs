using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// HP DesignJet T830: same family as the DesignJet T530, read the same way.
    /// </summary>
    class HPDesignjetT830 : DesignJetT530
    {
        public HPDesignjetT830(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
