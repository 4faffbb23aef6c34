/*
 * Turns a CachePrintersDevicesConsolidation JSON message into a List<PrinterDeviceConsolidation>,
 * each entry pairing a consolidated printer device ID with a main device ID. Both IDs are required
 * integers; a missing one throws inside the try, which logs the message and rethrows it as
 * JsonFormatException.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Cache.Common.Exceptions;
using JalvaTec.tormeTro.Host.Cache.Common.Interfaces;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers.JsonParsers
{
    public class PrintersDevicesConsolidationJsonParser : IParse
    {
        public object Parse(string stringToParse)
        {
            var listObjects = new List<PrinterDeviceConsolidation>();
            // JObject.Parse runs before the try, so malformed JSON reaches the caller as
            // Newtonsoft's own exception, neither logged nor wrapped.
            var objeto = JObject.Parse(stringToParse);
            if ((string)objeto["ObjectName"] != "CachePrintersDevicesConsolidation")
            {
                var exception = new JsonFormatException();
                throw exception;
            }
            try
            {
                var data = (JArray)objeto["ListObjects"];
                foreach (var item in data)
                {
                    var obj = new PrinterDeviceConsolidation();
                    obj.PrinterDeviceConsolidatedID = (int)item["PrinterDeviceConsolidatedID"];
                    obj.PrinterDeviceMainID = (int)item["PrinterDeviceMainID"];
                    listObjects.Add(obj);
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.EventLog.WriteEntry("JalvaTec tormeTro Host Sync - PrintersDevicesConsolidationJsonParser: ", ex.Message, System.Diagnostics.EventLogEntryType.Error);

                var exception = new JsonFormatException("Format error", ex);
                throw exception;
            }
            return listObjects;
        }
    }
}
