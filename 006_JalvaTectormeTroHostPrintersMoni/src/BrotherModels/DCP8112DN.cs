using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    /// <summary>
    /// Brother DCP-8112DN: same series as the DCP-8110DN, read the same way.
    /// </summary>
    class DCP8112DN : DCP8110DN
    {
        public DCP8112DN(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
