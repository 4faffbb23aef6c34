using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.ToshibaModels
{
    /// <summary>
    /// Toshiba e-STUDIO287cs: no reading of its own, so it is read as any Toshiba model
    /// (ToshibaDefaultEngine2).
    /// </summary>
    class ToshibaeStudio287cs : ToshibaDefaultEngine2
    {
        public ToshibaeStudio287cs(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
