/*
 * Reads the firmware version from a model-specific SNMP OID and hands counter loading to a fresh
 * CanonDefaultEngine2. Serial number and supplies are left to the base class.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Tracer;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics;


namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.CanonModels
{
    public class IRC3025 : CanonStatistics
    {
        public IRC3025(PrinterDevice pd)
        {
            _printerDevice = pd;
        }
      

        public override string GetFirmwareVersion()
        {
            // Returns the raw response text with no trimming or cleanup.
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.1602.1.1.1.4.0",_printerDevice).ToString();
        }

        public override void LoadCountersList()
        {
            new CanonDefaultEngine2(_printerDevice).LoadCountersList();
        }

    }
}
