/*
 * A printer model that reads its firmware version from a vendor OID and leaves counters to a
 * CanonLBPEngine that walks the device's counter tables. Everything else is inherited.
 */
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.CanonModels
{
    public class CanonLBP653c : CanonStatistics
    {

        public CanonLBP653c(JalvaTec.tormeTro.Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override string GetFirmwareVersion()
        {
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.1602.1.1.1.4.0", _printerDevice).ToString();
        }

        public override void LoadCountersList()
        {

            // The engine is created per call and adds counters directly to _printerDevice.
            new CanonLBPEngine(_printerDevice).LoadCountersList();

        }



    }
}
