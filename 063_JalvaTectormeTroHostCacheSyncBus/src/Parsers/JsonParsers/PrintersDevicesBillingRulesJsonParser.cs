/*
 * Reads a CachePrintersDevicesBillingRules JSON message into a List<PrinterDeviceBillingRule>,
 * taking an ID, rule text and rule type from each ListObjects element. Nothing links a rule to a
 * device here; each entry is stored as read.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Cache.Common.Exceptions;
using JalvaTec.tormeTro.Host.Cache.Common.Interfaces;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers.JsonParsers
{
    internal class PrintersDevicesBillingRulesJsonParser : IParse
    {
        public object Parse(string stringToParse)
        {
            var listObjects = new List<PrinterDeviceBillingRule>();
            var objeto = JObject.Parse(stringToParse);
            if ((string)objeto["ObjectName"] != "CachePrintersDevicesBillingRules")
            {
                var exception = new JsonFormatException();
                throw exception;
            }
            try
            {
                // ListObjects must be an array: an object there fails the JArray cast and is
                // reported as a format error.
                var data = (JArray)objeto["ListObjects"];
                foreach (var item in data)
                {
                    var obj = new PrinterDeviceBillingRule();
                    obj.BillingRuleID = (int)item["BillingRuleID"];
                    // The rule text is read as a string, so a JSON null or a missing key gives
                    // null, while a missing BillingRuleID or BillingRuleTypeID throws and aborts
                    // the parse.
                    obj.BillingRule = (string)item["BillingRule"];
                    obj.BillingRuleTypeID = (int)item["BillingRuleTypeID"];
                    listObjects.Add(obj);
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.EventLog.WriteEntry("JalvaTec tormeTro Host Sync - PrintersDevicesBillingRulesJsonParser: ", ex.Message, System.Diagnostics.EventLogEntryType.Error);

                var exception = new JsonFormatException("Format error", ex);
                throw exception;
            }
            return listObjects;
        }
    }
}
