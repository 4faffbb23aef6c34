/*
 * Builds labelled firmware text for one model from three SNMP readings joined by "¬": system, NIB
 * and web image monitor, in that order.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using Snmp = JalvaTec.tormeTro.Host.PrintersMonitor.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    class RicohMP2352 : RicohStatistics
    {
        public RicohMP2352(PrinterDevice printerDevice)
            : base()
        {
            this._printerDevice = printerDevice;
        }

        public override string GetFirmwareVersion()
        {
            // There is no catch here, so a failed read ends the call with its exception instead of
            // returning partial text.
            return "System:" + Snmp.SnmpHelper.GetResponse(".1.3.6.1.4.1.367.3.2.1.1.1.2.0", this._printerDevice).ToString() +
                   "¬NIB:" + Snmp.SnmpHelper.GetResponse(".1.3.6.1.4.1.367.3.2.1.6.1.1.4.1", this._printerDevice).ToString() +
                   "¬Web image monitor:" + Snmp.SnmpHelper.GetResponse(".1.3.6.1.4.1.367.3.2.1.2.16.29.2.1.1.1", this._printerDevice).ToString();
        }
    }
}
