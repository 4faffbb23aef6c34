using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels
{
    /// <summary>
    /// Lexmark X656de: same device statistics page as the X644e, so it reads the same way.
    /// </summary>
    internal class LexmarkX656de : LexmarkX644e
    {
        public LexmarkX656de(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
