using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SharpModels
{
    /// <summary>
    /// Sharp AR-M258: no reading of its own, so it is read as any Sharp model (SharpDefaultEngine).
    /// </summary>
    class ARM258 : SharpDefaultEngine
    {
        public ARM258(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
