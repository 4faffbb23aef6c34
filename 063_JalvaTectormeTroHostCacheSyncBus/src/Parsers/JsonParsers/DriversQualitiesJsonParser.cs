/*
 * Turns the server's driver-qualities answer into a list of DriversQualities objects, one per
 * array item. A wrong ObjectName throws JsonFormatException before the try block, without a log
 * entry. A failure while mapping items is logged to the Windows event log and rethrown wrapped.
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
    /// Maps the draft quality of each printer driver (data set 20).
    /// </summary>
    public class DriversQualitiesJsonParser : IParse
    {
        public object Parse(string stringToParse)
        {
            var listObjects = new List<DriversQualities>();
            var objeto = JObject.Parse(stringToParse);
            if ((string)objeto["ObjectName"] != "CacheDriversQualities")
            {
                var exception = new JsonFormatException();
                throw exception;
            }
            try
            {
                var data = (JArray)objeto["ListObjects"];
                foreach (var item in data)
                {
                    var obj = new DriversQualities();

                    // DriverID and DraftQuality are required: a missing or null value makes its
                    // int cast throw. A missing DriverName only becomes null.
                    obj.DriverID = (int)item["DriverID"];
                    obj.DriverName = (string)item["DriverName"];
                    obj.DraftQuality = (int)item["DraftQuality"];

                    listObjects.Add(obj);
                }
            }
            catch (Exception ex)
            {
                // The original message goes to the event log, and the wrapped exception keeps it
                // as the inner exception.
                System.Diagnostics.EventLog.WriteEntry("JalvaTec tormeTro Host Sync - DriversQualitiesJsonParser: ", ex.Message, System.Diagnostics.EventLogEntryType.Error);

                var exception = new JsonFormatException("Format error", ex);
                throw exception;
            }
            return listObjects;
        }
    }
}
