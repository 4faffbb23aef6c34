/*
 * Turns a JSON document tagged "CacheCostAccounts" into one CostAccounts object holding three
 * lists read from ListObjects: domains, accounts each with a list of cost account ids, and cost
 * accounts with name and code. The object is returned inside a one-element list. A wrong tag
 * throws JsonFormatException at once. Any failure while reading fields is written to the event log
 * and rethrown as JsonFormatException, with the original as the inner exception.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Cache.Common.Exceptions;
using JalvaTec.tormeTro.Host.Cache.Common.Interfaces;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers.Entities;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers.JsonParsers
{
    public class AccountJsonParser : IParse
    {
        public object Parse(string stringToParse)
        {
            var cacheAccounts = new CostAccounts();
            cacheAccounts.AccountsList = new List<AccountsList>();
            cacheAccounts.CostAccountsList = new List<Cache.Business.Account>();
            cacheAccounts.DomainsList = new List<Cache.Business.Domain>();
            // Parsing happens outside the try block, so malformed JSON reaches the caller as
            // Newtonsoft's own exception, not as JsonFormatException.
            JObject jsonObj = JObject.Parse(stringToParse);

            if ((string)jsonObj["ObjectName"] != "CacheCostAccounts")
            {
                throw new JsonFormatException();
            }

            try
            {
                var jsonObjCacheAccounts = (JToken)jsonObj["ListObjects"];
                // Select is lazy, so the domain objects are built only as the foreach below
                // enumerates them. A DomainID that cannot convert to int therefore throws inside
                // the try.
                var domains = ((JArray)jsonObjCacheAccounts["DomainsList"]).Select(domainListIten => new Cache.Business.Domain
                {
                    DomainID = (int)domainListIten["DomainID"],
                    Name = (string)domainListIten["DomainName"]
                });
                foreach (var domain in domains)
                {
                    cacheAccounts.DomainsList.Add(domain);
                }

                foreach (var accountsList in (JArray)jsonObjCacheAccounts["AccountsList"])
                {
                    var accounts = new AccountsList();
                    accounts.AccountID = (int)accountsList["AccountID"];
                    accounts.DomainID = (int)accountsList["DomainID"];
                    accounts.LogonName = (string)accountsList["LogonName"];

                    accounts.CostAccountIDList = new List<int>();
                    foreach (var costAccountIdList in (JArray)accountsList["CostAccountIDList"])
                    {
                        accounts.CostAccountIDList.Add((int)costAccountIdList);
                    }
                    cacheAccounts.AccountsList.Add(accounts);
                }

                foreach (var costAccountsList in (JArray)jsonObjCacheAccounts["CostAccountsList"])
                {
                    // The JSON names CostAccountID, CostAccountName and CostAccountCode map onto
                    // AccountID, Name and Code of the business Account.
                    var costAccounts = new Cache.Business.Account
                    {
                        AccountID = (int)costAccountsList["CostAccountID"],
                        Name = (string)costAccountsList["CostAccountName"],
                        Code = (string)costAccountsList["CostAccountCode"]
                    };
                    cacheAccounts.CostAccountsList.Add(costAccounts);
                }
            }
            catch (Exception e)
            {
                EventLog.WriteEntry("JalvaTec tormeTro Host Sync - AccountJsonParser: ", e.Message, EventLogEntryType.Error);
                throw new JsonFormatException("Format error", e);
            }

            // Callers receive a List<CostAccounts> with exactly one element, not the object
            // itself.
            return new List<CostAccounts> { cacheAccounts };
        }
    }
}
