/*
 * Queries a fixed set of SNMP firmware-table entries from one device and returns them as a
 * dictionary keyed by the exact OID text. It overrides nothing and uses the LexmarkStatistics base
 * only for the stored device and the SnmpHelper calls.
 */
using JalvaTec.tormeTro.Host.Business;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels
{
    public class LexmarkFirmwareList : LexmarkStatistics
    {
        public LexmarkFirmwareList(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public Dictionary<string, string> LoadFirmWareVersions()
        {
            // Twelve entries are read: sub-indices 1, 2 and 4 through 13, with 3 not queried. Each
            // value costs a separate SNMP request. There is no exception handling here, so one
            // failed request aborts the whole call and no partial dictionary is returned. Callers
            // must look values up with the leading dot included.
            return new Dictionary<string, string>()
            {
                { ".1.3.6.1.4.1.641.6.3.3.1.7.1.1", SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.7.1.1" , _printerDevice).ToString()},
                { ".1.3.6.1.4.1.641.6.3.3.1.7.1.2", SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.7.1.2", _printerDevice).ToString()},
                { ".1.3.6.1.4.1.641.6.3.3.1.7.1.4", SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.7.1.4", _printerDevice).ToString()},
                { ".1.3.6.1.4.1.641.6.3.3.1.7.1.5", SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.7.1.5", _printerDevice).ToString()},
                { ".1.3.6.1.4.1.641.6.3.3.1.7.1.6", SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.7.1.6", _printerDevice).ToString()},
                { ".1.3.6.1.4.1.641.6.3.3.1.7.1.7", SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.7.1.7", _printerDevice).ToString()},
                { ".1.3.6.1.4.1.641.6.3.3.1.7.1.8", SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.7.1.8", _printerDevice).ToString()},
                { ".1.3.6.1.4.1.641.6.3.3.1.7.1.9", SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.7.1.9", _printerDevice).ToString()},
                { ".1.3.6.1.4.1.641.6.3.3.1.7.1.10", SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.7.1.10", _printerDevice).ToString()},
                { ".1.3.6.1.4.1.641.6.3.3.1.7.1.11", SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.7.1.11", _printerDevice).ToString()},
                { ".1.3.6.1.4.1.641.6.3.3.1.7.1.12", SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.7.1.12", _printerDevice).ToString()},
                { ".1.3.6.1.4.1.641.6.3.3.1.7.1.13", SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.7.1.13", _printerDevice).ToString()}
            };
        }
    }
}
