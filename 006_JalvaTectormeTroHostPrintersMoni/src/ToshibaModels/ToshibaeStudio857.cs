using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.ToshibaModels
{
    /// <summary>
    /// Toshiba e-STUDIO857: successor in the e-STUDIO856 series, read the same way.
    /// </summary>
    class ToshibaeStudio857 : ToshibaeStudio856
    {
        public ToshibaeStudio857(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
