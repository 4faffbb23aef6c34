/*
 * Turns a JSON cache message set into a list of PolicyMessage objects. Parse checks the ObjectName
 * tag, then maps every element of ListObjects. A mapping failure is written to the event log and
 * rethrown as a JsonFormatException, so the caller gets the whole list or an exception, never part
 * of it.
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
    /// Maps the messages of the policies (data set 15).
    /// </summary>
    public class PoliciesMessagesJsonParser : IParse
    {
        public object Parse(string stringToParse)
        {
            var listObjects = new List<PolicyMessage>();
            // Malformed JSON throws here, outside the try, so it is neither logged nor wrapped.
            var objeto = JObject.Parse(stringToParse);
            if ((string)objeto["ObjectName"] != "CachePoliciesMessages")
            {
                var exception = new JsonFormatException();
                throw exception;
            }
            try
            {
                var data = (JArray)objeto["ListObjects"];
                foreach (var item in data)
                {
                    var obj = new PolicyMessage();

                    // A missing or null ID makes the int cast throw; a missing text only becomes
                    // null.
                    obj.PolicyMessageID = (int)item["PolicyMessageID"];
                    obj.MessageText = (string)item["MessageText"];

                    listObjects.Add(obj);
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.EventLog.WriteEntry("JalvaTec tormeTro Host Sync - PoliciesMessagesJsonParser: ", ex.Message, System.Diagnostics.EventLogEntryType.Error);

                var exception = new JsonFormatException("Format error", ex);
                throw exception;
            }
            return listObjects;
        }
    }
}
