using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.OkidataModels
{
    /// <summary>
    /// Oki ES9541: the executive version of the Pro9541, read the same way.
    /// </summary>
    class ES9541 : Pro9541
    {
        public ES9541(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
