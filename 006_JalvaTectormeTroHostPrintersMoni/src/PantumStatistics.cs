using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers
{
    /// <summary>
    /// Pantum devices have no model of their own: they are read through the standard Printer MIB.
    /// </summary>
    public class PantumStatistics : Statistic
    {
        internal static PantumStatistics GetPantumInstance(PrinterDevice printerDevice)
        {
            LoadModelName(ref printerDevice);

            return new PantumStatistics(printerDevice);
        }

        public PantumStatistics(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }
    }
}
