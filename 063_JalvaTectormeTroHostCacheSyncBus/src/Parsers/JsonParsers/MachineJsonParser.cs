/*
 * Turns the server's machines answer into a list of Machine objects with ID, strong name and
 * machine name. A wrong ObjectName throws JsonFormatException before the try block, unlogged.
 * Mapping failures are logged to the Windows event log and rethrown wrapped.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Cache.Common.Exceptions;
using JalvaTec.tormeTro.Host.Cache.Common.Interfaces;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers.JsonParsers
{
    /// <summary>
    /// Maps the server's machines (data set 7).
    /// </summary>
    public class MachineJsonParser : IParse
    {
        public object Parse(string stringToParse)
        {
            var listObjects = new List<Machine>();
            var objeto = JObject.Parse(stringToParse);
            if ((string)objeto["ObjectName"] != "CacheMachines")
            {
                var exception = new JsonFormatException();
                throw exception;
            }
            try
            {
                var data = (JArray)objeto["ListObjects"];
                foreach (var item in data)
                {
                    var obj = new Machine();

                    // Only MachineID is required, since its int cast throws on a missing or null
                    // value. StrongName and MachineName become null when absent.
                    obj.MachineID = (int)item["MachineID"];
                    obj.StrongName = (string)item["StrongName"];
                    obj.MachineName = (string)item["MachineName"];

                    listObjects.Add(obj);
                }
            }
            catch (Exception ex)
            {
                // Callers see mapping errors only as JsonFormatException, with the cause kept as
                // the inner exception.
                System.Diagnostics.EventLog.WriteEntry("JalvaTec tormeTro Host Sync - MachineJsonParser: ", ex.Message, System.Diagnostics.EventLogEntryType.Error);

                var exception = new JsonFormatException("Format error", ex);
                throw exception;
            }
            return listObjects;
        }
    }
}
