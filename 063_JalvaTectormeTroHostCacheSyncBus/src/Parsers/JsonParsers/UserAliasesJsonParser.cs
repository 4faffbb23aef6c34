/*
 * Parses a CacheAccountsAliases JSON message into a List<UserAlias>, where each ListObjects
 * element links an alias account ID to its main account. The main account is a User that holds
 * only UserID, taken from AccountIDMain.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Cache.Common.Exceptions;
using JalvaTec.tormeTro.Host.Cache.Common.Interfaces;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers.JsonParsers
{
    public class UserAliasesJsonParser : IParse
    {
        public object Parse(string stringToParse)
        {
            var lstObjects = new List<UserAlias>();
            var objeto = JObject.Parse(stringToParse);
            if ((string)objeto["ObjectName"] != "CacheAccountsAliases")
            {
                var exception = new JsonFormatException();
                throw exception;
            }
            try
            {
                var data = (JArray)objeto["ListObjects"];
                foreach (var item in data)
                {
                    UserAlias objAlias = new UserAlias();
                    objAlias.UserID = (int)item["AccountID"];
                    objAlias.UserMain = new User();
                    objAlias.UserMain.UserID = (int)item["AccountIDMain"];

                    lstObjects.Add(objAlias);
                }
            }
            catch (Exception ex)
            {
                // The event log source here names no parser, so entries from this class and from
                // UserJsonParser share one source string.
                System.Diagnostics.EventLog.WriteEntry("JalvaTec tormeTro Host Sync: ", ex.Message, System.Diagnostics.EventLogEntryType.Error);
                var exception = new JsonFormatException("Format error", ex);
                throw exception;
            }
            return lstObjects;
        }
    }
}
