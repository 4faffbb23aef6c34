/*
 * Loads counters through a fresh CanonDefaultEngine on the same device. It reads the serial from a
 * model-specific SNMP OID and cleans it with ClearSerialNumber; everything else is left to the
 * base class.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Tracer;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics;


namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.CanonModels
{
    public class IR2525 : CanonStatistics
    {
        public IR2525(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            // Uses the first default engine rather than CanonDefaultEngine2, so counters follow
            // that engine's reading rules.
            new CanonDefaultEngine(_printerDevice).LoadCountersList();
        }

        public override string GetSerialNumber()
        {
            string serialNumber = SnmpHelper.GetResponse(".1.3.6.1.4.1.1602.1.2.1.4.0", _printerDevice).ToString();
            serialNumber = ClearSerialNumber(serialNumber);
            return serialNumber;
        }
    }
}
