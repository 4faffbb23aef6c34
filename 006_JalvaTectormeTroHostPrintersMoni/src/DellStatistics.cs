using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers
{
    /// <summary>
    /// Dell devices have no model of their own: they are read through the standard Printer MIB.
    /// </summary>
    public class DellStatistics : Statistic
    {
        internal static DellStatistics GetDellInstance(PrinterDevice printerDevice)
        {
            LoadModelName(ref printerDevice);

            return new DellStatistics(printerDevice);
        }

        public DellStatistics(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }
    }
}
