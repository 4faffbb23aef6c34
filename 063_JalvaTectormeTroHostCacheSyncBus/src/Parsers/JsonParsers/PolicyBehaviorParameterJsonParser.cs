/*
 * Builds PolicyBehaviorParameter objects from the JSON behaviour parameter set, each linking a
 * policy ID and a behaviour ID to an integer value. Parse rejects a payload whose ObjectName
 * differs, maps ListObjects element by element, and turns any mapping error into a logged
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
    /// <summary>
    /// Maps the behaviour parameters of the policies (data set 16).
    /// </summary>
    public class PolicyBehaviorParameterJsonParser : IParse
    {
        public object Parse(string stringToParse)
        {
            var listObjects = new List<PolicyBehaviorParameter>();
            var objeto = JObject.Parse(stringToParse);
            // The comparison is exact and case-sensitive, so the same name in other letter case is
            // rejected.
            if ((string)objeto["ObjectName"] != "CachePoliciesBehaviorsParameters")
            {
                var exception = new JsonFormatException();
                throw exception;
            }
            try
            {
                var data = (JArray)objeto["ListObjects"];
                foreach (var item in data)
                {
                    var obj = new PolicyBehaviorParameter();

                    // All four fields are cast to int, so a missing or null one throws and the
                    // whole set is rejected, not only that element.
                    obj.PolicyBehaviorParameterID = (int)item["PolicyBehaviorParameterID"];
                    obj.PolicyBehaviorID = (int)item["PolicyBehaviorID"];
                    obj.PolicyID = (int)item["PolicyID"];
                    obj.PolicyBehaviorValue = (int)item["PolicyBehaviorValue"];

                    listObjects.Add(obj);
                }
            }
            catch (Exception ex)
            {
                // The event log entry keeps only the inner message; the exception thrown below
                // keeps the full inner exception.
                System.Diagnostics.EventLog.WriteEntry("JalvaTec tormeTro Host Sync - PolicyBehaviorParameterJsonParser: ", ex.Message, System.Diagnostics.EventLogEntryType.Error);

                var exception = new JsonFormatException("Format error", ex);
                throw exception;
            }
            return listObjects;
        }
    }
}
