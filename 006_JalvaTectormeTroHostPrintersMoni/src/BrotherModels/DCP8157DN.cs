using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    /// <summary>
    /// Brother DCP-8157DN: same series as the DCP-8110DN, read the same way.
    /// </summary>
    class DCP8157DN : DCP8110DN
    {
        public DCP8157DN(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
