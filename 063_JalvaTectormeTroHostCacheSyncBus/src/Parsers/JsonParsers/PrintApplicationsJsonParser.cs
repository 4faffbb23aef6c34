/*
 * Reads a CachePrintApplications JSON message into a List<PrintApplication>, one per ListObjects
 * element. A wrong ObjectName throws JsonFormatException before the try, so it is not logged. A
 * failure while reading elements is logged to the event log, wrapped, and discards everything read
 * so far.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Cache.Common.Exceptions;
using JalvaTec.tormeTro.Host.Cache.Common.Interfaces;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers.JsonParsers
{

    internal class PrintApplicationsJsonParser : IParse
    {
        public object Parse(string stringToParse)
        {
            var listObjects = new List<PrintApplication>();
            var objeto = JObject.Parse(stringToParse);
            if ((string)objeto["ObjectName"] != "CachePrintApplications")
            {
                var exception = new JsonFormatException();
                throw exception;
            }
            try
            {
                var data = (JArray)objeto["ListObjects"];
                foreach (var item in data)
                {
                    var obj = new PrintApplication();
                    obj.PrintApplicationID = (int)item["PrintApplicationID"];
                    obj.PrintApplicationName = (string)item["PrintApplicationName"];

                    // Properties is rebuilt for each application and gets exactly one entry,
                    // filled from match fields on the same JSON element, with the application ID
                    // repeated.
                    obj.Properties = new List<PrintApplicationProperties>();

                    var properties = new PrintApplicationProperties();
                    properties.PrintApplicationID = obj.PrintApplicationID;
                    properties.FindString = (string) item["FindString"];
                    // Both flags are read as strings, so a JSON true or "true" gives true and an
                    // absent key gives false; any other text throws FormatException and fails the
                    // whole message.
                    properties.BeginNameFind = Convert.ToBoolean((string)item["BeginNameFind"]);
                    properties.EndNameFind = Convert.ToBoolean((string)item["EndNameFind"]);
                    properties.RuleType = (int) item["RuleType"];

                    obj.Properties.Add(properties);

                    listObjects.Add(obj);
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.EventLog.WriteEntry("JalvaTec tormeTro Host Sync - PrintApplicationsJsonParser: ", ex.Message, System.Diagnostics.EventLogEntryType.Error);

                var exception = new JsonFormatException("Format error", ex);
                throw exception;
            }
            return listObjects;
        }
    }
}
