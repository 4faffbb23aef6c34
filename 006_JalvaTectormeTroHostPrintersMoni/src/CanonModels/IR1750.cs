/*
 * Reads the serial number from a model-specific SNMP OID and hands counter loading to a fresh
 * CanonDefaultEngine built on the same device. Supplies come from the base class unchanged.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Tracer;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics;


namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.CanonModels
{
    internal class IR1750 : CanonStatistics
    {

        public IR1750(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }
        public override string GetSerialNumber()
        {
            // ToString is called on the raw SNMP response, so the serial is returned exactly as
            // the device reports it, with no ClearSerialNumber step.
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.1602.1.2.1.4.0", _printerDevice).ToString();
        }

        public override void LoadCountersList()
        {
            new CanonDefaultEngine(_printerDevice).LoadCountersList();
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }
    }
}
