using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.ToshibaModels
{
    /// <summary>
    /// Toshiba reader for models with no reading of their own, also used for the e-STUDIO engines
    /// other makers sell (Oki ES models): the Toshiba counters and supplies of ToshibaStatistics.
    /// </summary>
    public class ToshibaDefaultEngine2 : ToshibaStatistics
    {
        public ToshibaDefaultEngine2(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }
    }
}
