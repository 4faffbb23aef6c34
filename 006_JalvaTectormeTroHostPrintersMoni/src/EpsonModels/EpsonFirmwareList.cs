/*
 * Collects ten firmware-related values from a vendor-private SNMP table for the PrinterDevice
 * given to the constructor. Each value is keyed by the OID it was read from. Nothing is
 * overridden: callers construct the class and then call LoadFirmWareVersions.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Tracer;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.EpsonModels
{
    public class EpsonFirmwareList : EpsonStatistics
    {      

        public EpsonFirmwareList(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// Each entry costs one SNMP request, issued one after another from row 1 to row 10 as the
        /// initializer runs. Using the OID as the key lets a caller find a reading without knowing
        /// its position. The ten keys are distinct, so the initializer raises no duplicate-key
        /// error.
        /// </summary>
        public Dictionary<string, string> LoadFirmWareVersions()
        {
            Dictionary<string, string> __firmwareIdentifier =
                new Dictionary<string, string>()
                {
                    {".1.3.6.1.4.1.1248.1.2.2.2.1.1.2.1.1", SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.2.1.1.2.1.1", _printerDevice).ToString()},
                    {".1.3.6.1.4.1.1248.1.2.2.2.1.1.2.1.2", SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.2.1.1.2.1.2", _printerDevice).ToString()},
                    {".1.3.6.1.4.1.1248.1.2.2.2.1.1.2.1.3", SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.2.1.1.2.1.3", _printerDevice).ToString()},
                    {".1.3.6.1.4.1.1248.1.2.2.2.1.1.2.1.4", SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.2.1.1.2.1.4", _printerDevice).ToString()},
                    {".1.3.6.1.4.1.1248.1.2.2.2.1.1.2.1.5", SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.2.1.1.2.1.5", _printerDevice).ToString()},
                    {".1.3.6.1.4.1.1248.1.2.2.2.1.1.2.1.6", SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.2.1.1.2.1.6", _printerDevice).ToString()},
                    {".1.3.6.1.4.1.1248.1.2.2.2.1.1.2.1.7", SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.2.1.1.2.1.7", _printerDevice).ToString()},
                    {".1.3.6.1.4.1.1248.1.2.2.2.1.1.2.1.8", SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.2.1.1.2.1.8", _printerDevice).ToString()},
                    {".1.3.6.1.4.1.1248.1.2.2.2.1.1.2.1.9", SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.2.1.1.2.1.9", _printerDevice).ToString()},
                    {".1.3.6.1.4.1.1248.1.2.2.2.1.1.2.1.10", SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.2.1.1.2.1.10", _printerDevice).ToString()}
                };

            // A new dictionary is built on every call, and nothing is cached between calls.
            return __firmwareIdentifier;
        }

    }
}
