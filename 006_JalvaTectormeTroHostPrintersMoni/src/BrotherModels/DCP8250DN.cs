using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    /// <summary>
    /// Brother DCP-8250DN: same generation as the DCP-8110DN, read the same way.
    /// </summary>
    class DCP8250DN : DCP8110DN
    {
        public DCP8250DN(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
