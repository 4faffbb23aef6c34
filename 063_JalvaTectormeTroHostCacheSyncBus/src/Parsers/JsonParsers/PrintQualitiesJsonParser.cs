/*
 * Builds a List<PrintQualities> from a CachePrintQualities JSON message, one entry per ListObjects
 * element holding its ID and name. A wrong message type throws JsonFormatException without
 * logging; errors while reading elements are logged and rethrown wrapped.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Cache.Common.Exceptions;
using JalvaTec.tormeTro.Host.Cache.Common.Interfaces;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers.JsonParsers
{
    public class PrintQualitiesJsonParser : IParse
    {
        public object Parse(string stringToParse)
        {
            var listObjects = new List<PrintQualities>();
            var objeto = JObject.Parse(stringToParse);
            if ((string)objeto["ObjectName"] != "CachePrintQualities")
            {
                var exception = new JsonFormatException();
                throw exception;
            }
            try
            {
                // If ListObjects is missing, the cast yields null and the foreach throws
                // NullReferenceException, which the catch turns into JsonFormatException.
                var data = (JArray)objeto["ListObjects"];
                foreach (var item in data)
                {
                    var obj = new PrintQualities();
                    obj.PrintQualityID = (int)item["PrintQualityID"];
                    // A missing or null PrintQualityName gives null here instead of throwing,
                    // unlike the int ID above.
                    obj.PrintQualityname = (string)item["PrintQualityName"];
                    listObjects.Add(obj);
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.EventLog.WriteEntry("JalvaTec tormeTro Host Sync - PrintQualitiesJsonParser: ", ex.Message, System.Diagnostics.EventLogEntryType.Error);

                var exception = new JsonFormatException("Format error", ex);
                throw exception;
            }
            return listObjects;
        }
    }
}
