/*
 * Reads the serial from a model-specific SNMP OID and cleans it with the base ClearSerialNumber.
 * Counters are loaded by a fresh CanonDefaultEngine on the same device.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Tracer;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.CanonModels
{
    public class IrAdv8105U1 : CanonStatistics
    {
        public IrAdv8105U1(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override string GetSerialNumber()
        {
            var serial = SnmpHelper.GetResponse(".1.3.6.1.4.1.1602.1.2.1.8.1.3.1.1", _printerDevice).ToString();
            // The raw text goes through ClearSerialNumber before it is returned, unlike the
            // readers that return the response as is.
            return ClearSerialNumber(serial);
        }

        public override void LoadCountersList()
        {
            new CanonDefaultEngine(_printerDevice).LoadCountersList();
        }
    }
}
