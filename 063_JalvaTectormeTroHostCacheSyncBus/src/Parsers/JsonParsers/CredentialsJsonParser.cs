/*
 * Fills a Credentials object from a JSON document tagged "CacheCredentials". It reads a top-level
 * AllowedMultiPhysicalAccess flag and builds one UsersCredentials per entry of
 * ListObjects.AccountsList, with identity, optional password and pin codes and an ID card list. It
 * also builds one domain entry per item of ListObjects.DomainsList. A wrong tag throws
 * JsonFormatException, and any error while reading is logged and rethrown as JsonFormatException.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Cache.Common.Exceptions;
using JalvaTec.tormeTro.Host.Cache.Common.Interfaces;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers.Entities;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers.JsonParsers 
{
    public class CredentialsJsonParser : IParse
    {
        public object Parse(string stringToParse)
        {
            var cacheCredentials = new Credentials();
            cacheCredentials.UsersCredentialses = new List<UsersCredentials>();

            JObject jsonObj = JObject.Parse(stringToParse);

            if ((string)jsonObj["ObjectName"] != "CacheCredentials") 
            {
                throw new JsonFormatException();
            }

            try 
            {
                // The token itself is passed as an object. When the flag is absent the token is
                // null and Convert.ToBoolean returns false.
                cacheCredentials.AllowedMultiPhysicalAccess = Convert.ToBoolean(jsonObj["AllowedMultiPhysicalAccess"]);

                var jsonObjCacheAccounts = (JToken) jsonObj["ListObjects"];

                foreach (var account in (JArray)jsonObjCacheAccounts["AccountsList"])
                {
                    // UserID and DomainID must convert to int, or the whole parse fails.
                    var usersCredentials = new UsersCredentials
                    {
                        UserID = (int) account["AccountID"],
                        LogonName = (string) account["LogonName"],
                        FullName = (string) account["FullName"],
                        Email = (string) account["Email"],
                        DomainID = (int) account["DomainID"]
                    };

                    // Password and PinCode are set only when the JSON carries them.
                    if ((string) account["Password"] != null) 
                    {
                        usersCredentials.PassWord = (string) account["Password"];
                    }

                    if (account["PinCode"] != null)
                    {
                        usersCredentials.Pin =(string)account["PinCode"];
                    }

                    // SecurePinCode is skipped only when it is the empty string, so a missing one
                    // is assigned null.
                    if ((string) account["SecurePinCode"]!=String.Empty)
                    {
                        usersCredentials.SecurePinCode = (string) account["SecurePinCode"];
                    }

                    usersCredentials.IDCardList = new List<string>();
                    // IDCardList must be an array, and each card id is kept as text.
                    foreach (var idCard in (JArray)account["IDCardList"])
                    {
                        usersCredentials.IDCardList.Add((string)idCard);
                    }
                    cacheCredentials.UsersCredentialses.Add(usersCredentials);
                }

                //DomainsList
                cacheCredentials.Domains = new List<Entities.Domains>();
                foreach (var DomainsList in (JArray)jsonObjCacheAccounts["DomainsList"])
                {
                    // DomainID is read as text, and DomainIP is stored as AddressName.
                    var domain = new Entities.Domains
                    {
                        DomainId = (string) DomainsList["DomainID"],
                        DomainName = (string) DomainsList["DomainName"],
                        AddressName = (string) DomainsList["DomainIP"],
                    };

                    // DomainTypeID 4 sets IsLocal, and every other type id gives false.
                    var domainTypeID = (int) DomainsList["DomainTypeID"];
                    domain.IsLocal = (domainTypeID == 4)? true : false;

                    cacheCredentials.Domains.Add(domain);
                }
            }
            catch (Exception e) 
            {
                EventLog.WriteEntry("JalvaTec tormeTro Host Sync - CredentialsJsonParser: ", e.Message, EventLogEntryType.Error);
                throw new JsonFormatException("Format error", e);
            }

            return cacheCredentials;
        }
    }
}
