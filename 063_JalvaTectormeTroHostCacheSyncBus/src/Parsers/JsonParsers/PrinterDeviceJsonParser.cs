/*
 * Maps a CachePrintersDevices JSON message onto a List<PrinterDevice>, one device per ListObjects
 * element. Several JSON keys feed properties with other names: PrinterDeviceName goes to Name,
 * AddressMAC to MacAddress and CostAccountID to AccountID. Errors after the ObjectName check are
 * logged and rethrown as JsonFormatException.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Cache.Common.Exceptions;
using JalvaTec.tormeTro.Host.Cache.Common.Interfaces;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers.JsonParsers
{
    internal class PrinterDeviceJsonParser : IParse
    {
        public object Parse(string stringToParse)
        {
            var listObjects = new List<PrinterDevice>();
            var objeto = JObject.Parse(stringToParse);
            if ((string)objeto["ObjectName"] != "CachePrintersDevices")
            {
                var exception = new JsonFormatException();
                throw exception;
            }
            try
            {
                var data = (JArray)objeto["ListObjects"];
                foreach (var item in data)
                {
                    var obj = new PrinterDevice();
                    obj.PrinterDeviceID = (int)item["PrinterDeviceID"];
                    obj.Name = (string)item["PrinterDeviceName"];
                    obj.SerialNumber = (string)item["SerialNumber"];
                    obj.MacAddress = (string)item["AddressMAC"];
                    obj.AddressName = (string)item["AddressName"];
                    obj.AddressPort = (string)item["AddressPort"];
                    // Flags are read as strings: a JSON true or "true" gives true, and an absent
                    // key gives false.
                    obj.IsLocal = Convert.ToBoolean((string)item["IsLocal"]);
                    obj.IsUSBPort = Convert.ToBoolean((string)item["IsUSBPort"]);
                    obj.AccountID = (int)item["CostAccountID"];
                    obj.Disabled = Convert.ToBoolean((string)item["Disabled"]);

                    // ForceColor is read as a byte and then widened to int, so only 0 to 255 are
                    // accepted; a value of 300 would throw an overflow and fail the parse.
                    var forceColor = (byte)item["ForceColor"];
                    obj.ForceColor = Convert.ToInt32(forceColor);

                    obj.IsConsolidated = Convert.ToBoolean((string) item["IsConsolidated"]);

                    // Only the group ID is set on this PrinterDeviceGroup; its other members are
                    // not filled here.
                    obj.PrinterDeviceGroup = new PrinterDeviceGroup() { PrinterDeviceGroupID = (int)item["PrinterDeviceGroupID"] };

                    listObjects.Add(obj);
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.EventLog.WriteEntry("JalvaTec tormeTro Host Sync - PrinterDeviceJsonParser: ", ex.Message, System.Diagnostics.EventLogEntryType.Error);

                var exception = new JsonFormatException("Format error", ex);
                throw exception;
            }
            return listObjects;
        }
    }
}
