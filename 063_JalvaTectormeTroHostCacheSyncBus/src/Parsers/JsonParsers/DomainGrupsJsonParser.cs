/*
 * Turns the server's domain-groups answer into a list of DomainGroup objects. The ObjectName check
 * throws JsonFormatException before the try block, without logging. Any error while mapping the
 * items is written to the Windows event log and rethrown wrapped.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Cache.Common.Exceptions;
using JalvaTec.tormeTro.Host.Cache.Common.Interfaces;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers.JsonParsers
{
    using Domain = JalvaTec.tormeTro.Host.Cache.Business.Domain;

    /// <summary>
    /// Maps the server's domain groups (data set 4); the domain is linked by ID only.
    /// </summary>
    public class DomainGrupsJsonParser : IParse
    {
        public object Parse(string stringToParse)
        {
            var listObjects = new List<DomainGroup>();
            var objeto = JObject.Parse(stringToParse);
            if ((string)objeto["ObjectName"] != "CacheAccountsGroups")
            {
                var exception = new JsonFormatException();
                throw exception;
            }
            try
            {
                // ListObjects is the array itself here, not an object of named lists. If it is
                // missing, the cast yields null and the foreach throws, which the catch reports as
                // a format error.
                var data = (JArray)objeto["ListObjects"];
                foreach (var item in data)
                {
                    var obj = new DomainGroup();

                    // A missing or null DomainGroupID or DomainID makes its int cast throw, while
                    // a missing name only leaves Name null.
                    obj.DomainGroupID = (int)item["DomainGroupID"];
                    obj.Name = (string)item["DomainGroupName"];
                    obj.Domain = new Domain() { DomainID = (int)item["DomainID"] };

                    listObjects.Add(obj);
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.EventLog.WriteEntry("JalvaTec tormeTro Host Sync - DomainGrupsJsonParser: ", ex.Message, System.Diagnostics.EventLogEntryType.Error);

                var exception = new JsonFormatException("Format error", ex);
                throw exception;
            }
            return listObjects;
        }
    }
}
