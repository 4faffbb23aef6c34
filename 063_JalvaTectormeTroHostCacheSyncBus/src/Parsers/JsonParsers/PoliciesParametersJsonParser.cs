/*
 * Reads the policy parameter set from JSON into a list of PolicyParameter objects, each an ID with
 * a name and a value kept as strings. The ObjectName tag must read CachePoliciesParameters before
 * any element is mapped. The returned object is that list, so callers cast it back.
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
    /// Maps the policy parameters (data set 17), name and value pairs.
    /// </summary>
    public class PoliciesParametersJsonParser : IParse
    {
        public object Parse(string stringToParse)
        {
            var listObjects = new List<PolicyParameter>();
            var objeto = JObject.Parse(stringToParse);
            // A missing ObjectName casts to null and fails this test too; this exception carries
            // no message and is not logged.
            if ((string)objeto["ObjectName"] != "CachePoliciesParameters")
            {
                var exception = new JsonFormatException();
                throw exception;
            }
            try
            {
                // A missing ListObjects casts to null and the loop then throws, which the catch
                // logs and wraps; an empty array yields an empty list.
                var data = (JArray)objeto["ListObjects"];
                foreach (var item in data)
                {
                    var obj = new PolicyParameter();

                    obj.PolicyParameterID = (int)item["PolicyParameterID"];
                    obj.PolicyParameterName = (string)item["PolicyParameterName"];
                    obj.PolicyParameterValue = (string)item["PolicyParameterValue"];

                    listObjects.Add(obj);
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.EventLog.WriteEntry("JalvaTec tormeTro Host Sync - PoliciesParametersJsonParser: ", ex.Message, System.Diagnostics.EventLogEntryType.Error);

                var exception = new JsonFormatException("Format error", ex);
                throw exception;
            }
            return listObjects;
        }
    }
}
