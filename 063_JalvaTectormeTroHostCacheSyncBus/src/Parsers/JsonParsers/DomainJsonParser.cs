/*
 * Turns the server's domains answer into Domain objects carrying address, local flag and directory
 * connection settings. A wrong ObjectName is rejected before the try block with no log entry. Any
 * mapping failure is logged to the Windows event log and rethrown as JsonFormatException.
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
    /// Maps the server's domains (data set 2). Domain type 4 marks a local domain, as in the
    /// credentials list; the LDAP flags are read as strings, so a missing one is false.
    /// </summary>
    public class DomainJsonParser : IParse
    {
        public object Parse(string stringToParse)
        {
            var listObjects = new List<Domain>();
            var objeto = JObject.Parse(stringToParse);
            if ((string)objeto["ObjectName"] != "CacheDomains")
            {
                var exception = new JsonFormatException();
                throw exception;
            }
            try
            {
                // The cast expects a bare array. A missing key yields null and the loop then
                // throws inside the try, so it is reported as a format error.
                var data = (JArray)objeto["ListObjects"];
                foreach (var item in data)
                {
                    var obj = new Domain();

                    obj.DomainID = (int)item["DomainID"];
                    obj.Name = (string)item["DomainName"];
                    obj.AddressName = (string)item["DomainIP"];
                    // Only type 4 counts as local, and every other domain type, including unknown
                    // ones, is stored as non-local. A missing DomainTypeID makes the cast throw.
                    obj.IsLocal = (int)item["DomainTypeID"] == 4;
                    // Convert.ToBoolean on text accepts only "True" or "False" in any case, so a
                    // numeric "1" here throws and the whole answer is rejected.
                    obj.UseLDAP = Convert.ToBoolean((string)item["UseLDAP"]);
                    obj.UseWinNT = Convert.ToBoolean((string)item["UseWinNT"]);
                    obj.UseOpenLDAP = Convert.ToBoolean((string)item["UseOpenLDAP"]);
                    obj.LdapUseSSL = Convert.ToBoolean((string)item["LdapUseSSL"]);
                    obj.LdapCheckCertificate = Convert.ToBoolean((string)item["LdapCheckCertificate"]);
                    // The nullable cast turns a missing or null LdapPort into 0 instead of failing
                    // the parse, unlike the int fields above.
                    obj.LdapPort = (int?)item["LdapPort"] ?? 0;

                    listObjects.Add(obj);
                }
            }
            catch (Exception ex)
            {
                // Failures in the loop reach callers as JsonFormatException, with the original
                // exception kept inside.
                System.Diagnostics.EventLog.WriteEntry("JalvaTec tormeTro Host Sync - DomainJsonParser: ", ex.Message, System.Diagnostics.EventLogEntryType.Error);

                var exception = new JsonFormatException("Format error", ex);
                throw exception;
            }
            return listObjects;
        }
    }
}
