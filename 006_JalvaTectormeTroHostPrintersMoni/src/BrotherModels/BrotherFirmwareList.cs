/*
 * Gathers four raw SNMP replies into a dictionary keyed by the queried OID, storing each reply's
 * ToString unparsed.
 */
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Models;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    public class BrotherFirmwareList : BrotherStatistics
    {
        public BrotherFirmwareList(Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// A new dictionary is built on every call. Add throws ArgumentException on a repeated key,
        /// so each OID below must appear only once.
        /// </summary>
        public Dictionary<string, string> LoadFirmWareVersions()
        {
            Dictionary<string, string> values = new Dictionary<string, string>();

            // Each key literal is repeated in its query, so editing one without the other would
            // split the key from the OID actually read.
            values.Add(@".1.3.6.1.2.1.1.1.0",
                       SnmpHelper.GetResponse(@".1.3.6.1.2.1.1.1.0", _printerDevice).ToString());

            values.Add(@".1.3.6.1.4.1.1240.2.3.4.1.4.0",
                       SnmpHelper.GetResponse(@".1.3.6.1.4.1.1240.2.3.4.1.4.0", _printerDevice).ToString());

            values.Add(@".1.3.6.1.4.1.1240.2.3.4.6.5.0",
                       SnmpHelper.GetResponse(@".1.3.6.1.4.1.1240.2.3.4.6.5.0", _printerDevice).ToString());

            values.Add(@".1.3.6.1.4.1.2435.2.4.3.1240.1.4.0",
                       SnmpHelper.GetResponse(@".1.3.6.1.4.1.2435.2.4.3.1240.1.4.0", _printerDevice).ToString());

            return values;
        }
    }
}
