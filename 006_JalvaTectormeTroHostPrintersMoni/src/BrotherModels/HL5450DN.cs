using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    /// <summary>
    /// Brother HL-5450DN: no reading of its own, so it is read as any Brother model
    /// (BrotherDefaultModel).
    /// </summary>
    class HL5450DN : BrotherDefaultModel
    {
        public HL5450DN(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
