using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SharpModels
{
    /// <summary>
    /// Sharp AR-M355N: no reading of its own, so it is read as any Sharp model
    /// (SharpDefaultEngine).
    /// </summary>
    class ARM355N : SharpDefaultEngine
    {
        public ARM355N(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
