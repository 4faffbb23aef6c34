/*
 * Turns a CachePolicies JSON message into a List<Policy>, which is returned as object through
 * IParse. The root must name CachePolicies in ObjectName and hold a ListObjects array, and each
 * element becomes one Policy whose PolicyMessage carries only its ID. A failure while reading
 * elements is written to the event log and rethrown as JsonFormatException, so callers get either
 * the full list or an exception.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Cache.Common.Exceptions;
using JalvaTec.tormeTro.Host.Cache.Common.Interfaces;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers.JsonParsers
{
    public class PolicyJsonParser : IParse
    {
        public object Parse(string stringToParse)
        {
            var listObjects = new List<Policy>();
            var objeto = JObject.Parse(stringToParse);
            if ((string)objeto["ObjectName"] != "CachePolicies")
            {
                var exception = new JsonFormatException();
                throw exception;
            }
            try
            {
                var data = (JArray)objeto["ListObjects"];
                foreach (var item in data)
                {
                    var obj = new Policy();

                    obj.PolicyID = (int)item["PolicyID"];
                    obj.PolicyName = (string)item["PolicyName"];
                    obj.JobTypeID = (int)item["JobTypeID"];
                    obj.PolicyType = (int)item["PolicyType"];
                    obj.PolicyMessage = new PolicyMessage() { PolicyMessageID = (int)item["PolicyMessageID"] };

                    // Going through the string form means a JSON true and the text "true" both
                    // give true, a missing key gives false, and any other text throws
                    // FormatException.
                    obj.Enabled = Convert.ToBoolean((string)item["Enabled"]);

                    listObjects.Add(obj);
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.EventLog.WriteEntry("JalvaTec tormeTro Host Sync - PolicyJsonParser: ", ex.Message, System.Diagnostics.EventLogEntryType.Error);

                var exception = new JsonFormatException("Format error", ex);
                throw exception;
            }
            return listObjects;
        }
    }
}
