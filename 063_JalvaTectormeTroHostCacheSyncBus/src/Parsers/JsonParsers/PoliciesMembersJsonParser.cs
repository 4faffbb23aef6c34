/*
 * Turns the server's policy members answer into PolicyMember objects. Each object holds the policy
 * ID, the member object and its type, and an optional printer device. A wrong ObjectName throws
 * JsonFormatException before the try block, with no log entry. A mapping failure is logged to the
 * Windows event log and rethrown wrapped.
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
    /// Maps the members of the policies (data set 14). A member without PrinterDeviceID has no
    /// device, and the repository then stores it without one.
    /// </summary>
    public class PoliciesMembersJsonParser : IParse
    {
        public object Parse(string stringToParse)
        {
            var listObjects = new List<PolicyMember>();
            var objeto = JObject.Parse(stringToParse);
            if ((string)objeto["ObjectName"] != "CachePoliciesMembers")
            {
                var exception = new JsonFormatException();
                throw exception;
            }
            try
            {
                var data = (JArray)objeto["ListObjects"];
                foreach (var item in data)
                {
                    var obj = new PolicyMember();

                    // The four int fields are required: a missing or null value makes the cast
                    // throw and rejects the whole answer.
                    obj.PolicyMemberID = (int)item["PolicyMemberID"];
                    obj.Policy = new Policy() { PolicyID = (int)item["PolicyID"] };
                    obj.ObjectID = (int)item["ObjectID"];
                    obj.PolicyMemberType = (int)item["PolicyMemberType"];
                    // Both checks are needed because the indexer returns null for a missing key,
                    // while an explicit JSON null gives a Null-typed token whose int cast would
                    // throw. In either case PrinterDevice stays unset.
                    if (item["PrinterDeviceID"] != null && item["PrinterDeviceID"].Type != JTokenType.Null)
                        obj.PrinterDevice = new PrinterDevice() { PrinterDeviceID = (int)item["PrinterDeviceID"] };

                    listObjects.Add(obj);
                }
            }
            catch (Exception ex)
            {
                // Mapping errors reach callers as JsonFormatException, with the cause kept as the
                // inner exception.
                System.Diagnostics.EventLog.WriteEntry("JalvaTec tormeTro Host Sync - PoliciesMembersJsonParser: ", ex.Message, System.Diagnostics.EventLogEntryType.Error);

                var exception = new JsonFormatException("Format error", ex);
                throw exception;
            }
            return listObjects;
        }
    }
}
