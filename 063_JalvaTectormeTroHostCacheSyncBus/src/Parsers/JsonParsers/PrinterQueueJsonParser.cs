/*
 * Converts a CachePrintersQueues JSON message into a List<PrinterQueue>, one queue per ListObjects
 * element, each linked to its printer device by ID only. Queues flagged Removed are still included
 * and keep the flag. A wrong ObjectName throws JsonFormatException before the loop, and any read
 * failure inside the loop is logged and wrapped.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Cache.Common.Exceptions;
using JalvaTec.tormeTro.Host.Cache.Common.Interfaces;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers.JsonParsers
{
    internal class PrinterQueueJsonParser : IParse
    {
        public object Parse(string stringToParse)
        {
            var listObjects = new List<PrinterQueue>();
            var objeto = JObject.Parse(stringToParse);
            if ((string)objeto["ObjectName"] != "CachePrintersQueues")
            {
                var exception = new JsonFormatException();
                throw exception;
            }
            try
            {
                var data = (JArray)objeto["ListObjects"];
                foreach (var item in data)
                {
                    var obj = new PrinterQueue();
                    obj.PrinterQueueID = (int)item["PrinterQueueID"];
                    obj.MachineID = (int)item["MachineID"];
                    obj.TypeID = (int)item["PrinterQueueTypeID"];
                    obj.Name = (string)item["PrinterQueueName"];
                    obj.Driver = (string)item["Driver"];
                    obj.Port = (string)item["Port"];
                    obj.ShareName = (string)item["ShareName"];
                    obj.KeyIdentification = (int)item["KeyIdentification"];
                    // Removed goes through Convert.ToBoolean on the string form, so an absent key
                    // means false.
                    obj.Removed = Convert.ToBoolean((string)item["Removed"]);

                    // This PrinterDevice holds only PrinterDeviceID, read from the queue element
                    // itself; the device's other details are not filled by this parser.
                    obj.PrinterDevice = new PrinterDevice() { PrinterDeviceID = (int)item["PrinterDeviceID"] };

                    listObjects.Add(obj);
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.EventLog.WriteEntry("JalvaTec tormeTro Host Sync - PrinterQueueJsonParser: ", ex.Message, System.Diagnostics.EventLogEntryType.Error);

                var exception = new JsonFormatException("Format error", ex);
                throw exception;
            }
            return listObjects;
        }
    }
}
