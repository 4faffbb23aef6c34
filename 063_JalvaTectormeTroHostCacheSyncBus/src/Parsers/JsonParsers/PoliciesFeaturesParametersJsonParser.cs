/*
 * Turns the server's policy feature parameters into PolicyFeatureParameter objects, each with its
 * compare type, operator, value and order. A wrong ObjectName throws JsonFormatException before
 * the try block, without logging. Any mapping failure is written to the Windows event log and
 * rethrown wrapped.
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
    /// Maps the feature parameters of the policies (data set 13); the policy is linked by ID only.
    /// </summary>
    public class PoliciesFeaturesParametersJsonParser : IParse
    {
        public object Parse(string stringToParse)
        {
            var listObjects = new List<PolicyFeatureParameter>();
            var objeto = JObject.Parse(stringToParse);
            if ((string)objeto["ObjectName"] != "CachePoliciesFeaturesParameters")
            {
                var exception = new JsonFormatException();
                throw exception;
            }
            try
            {
                var data = (JArray)objeto["ListObjects"];
                foreach (var item in data)
                {
                    var obj = new PolicyFeatureParameter();

                    // Every int field here, from the parameter ID to Order, must be present and
                    // non-null. One bad item makes its cast throw and rejects the whole answer.
                    obj.PolicyFeatureParameterID = (int)item["PolicyFeatureParameterID"];
                    obj.Policy = new Policy() { PolicyID = (int)item["PolicyID"] };
                    obj.PolicyFeatureID = (int)item["PolicyFeatureID"];
                    obj.PolicyCompareTypeID = (int)item["PolicyCompareTypeID"];
                    // Value stays text whatever its JSON type: a number becomes its text form and
                    // a missing key becomes null.
                    obj.Value = (string)item["Value"];
                    obj.OperatorType = (int)item["OperatorType"];
                    obj.Order = (int)item["Order"];

                    listObjects.Add(obj);
                }
            }
            catch (Exception ex)
            {
                // The event log receives the original message, and the thrown JsonFormatException
                // carries the original exception inside.
                System.Diagnostics.EventLog.WriteEntry("JalvaTec tormeTro Host Sync - PoliciesFeaturesParametersJsonParser: ", ex.Message, System.Diagnostics.EventLogEntryType.Error);

                var exception = new JsonFormatException("Format error", ex);
                throw exception;
            }
            return listObjects;
        }
    }
}
