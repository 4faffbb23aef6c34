/*
 * Converts a JSON document tagged "CacheAccountsBalances" into an AccountsBalances object. It
 * walks the top-level AccountsList twice. The first pass collects each entry's domain id and name.
 * The second flattens every entry's BalancesList into one SyncBalancesValues per balance, filled
 * according to the quota type read through RepositorioAdoQuotaInfo. A wrong tag throws
 * JsonFormatException, and errors while reading fields are logged to the event log and rethrown as
 * JsonFormatException.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO;
using JalvaTec.tormeTro.Host.Cache.Common.Exceptions;
using JalvaTec.tormeTro.Host.Cache.Common.Interfaces;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers.Entities;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers.JsonParsers
{
    public class AccountsBalancesJsonParser : IParse
    {
        public object Parse(string stringToParse)
        {
            var cacheBalances = new AccountsBalances();
            cacheBalances.BalancesValues = new List<SyncBalancesValues>();
            cacheBalances.DomainsList = new List<Entities.Domains>();

            JObject jsonObj = JObject.Parse(stringToParse);

            if ((string)jsonObj["ObjectName"] != "CacheAccountsBalances")
            {
                throw new JsonFormatException();
            }

            try
            {
                // One domain entry is added per account, so accounts that share a domain produce
                // repeated entries.
                foreach (var balances in (JArray)jsonObj["AccountsList"])
                {
                    var domains = new Entities.Domains();
                    domains.DomainId = (string)balances["DomainID"];
                    domains.DomainName = (string)balances["DomainName"];
                    cacheBalances.DomainsList.Add(domains);
                }

                JArray jsonObjCacheBalances = (JArray)jsonObj["AccountsList"];

                var repositorioAdoQuotaInfo = new RepositorioAdoQuotaInfo();
                // The quota type is read once per parse, before the loop, and applies to every
                // balance.
                int quotaType = repositorioAdoQuotaInfo.Retrieve().QuotasType;

                foreach (JToken balancesValues in jsonObjCacheBalances)
                {
                    foreach (var balancesList in (JArray)balancesValues["BalancesList"])
                    {
                        var balances = new SyncBalancesValues();
                        // UserID comes from the parent account, so all balances of one account
                        // share it.
                        balances.UserID = (int)balancesValues["AccountID"];
                        balances.IsCorporative = Convert.ToBoolean((string)balancesList["IsCorporative"]);
                        // When UnlimitedQuotas reads true, no page or value field is set, but the
                        // balance is still added.
                        if (!Convert.ToBoolean((string)balancesList["UnlimitedQuotas"]))
                        {
                            // Quota types other than 1, 2 or 3 set no field at all.
                            switch (quotaType)
                            {
                                case 1:
                                    balances.PagesMono = (int)balancesList["BalanceValue"];
                                    break;
                                case 2:
                                    // Type 2 packs mono and colour counts into one text split on
                                    // '¬', so "120¬30" gives PagesMono 120 and PagesColor 30.
                                    string[] values = balancesList["BalanceValue"].ToString().Split('¬');
                                    balances.PagesMono = Convert.ToInt32(values[0]);
                                    balances.PagesColor = Convert.ToInt32(values[1]);
                                    break;
                                case 3:
                                    balances.Value = (decimal)balancesList["BalanceValue"];
                                    break;
                            }
                        }

                        cacheBalances.BalancesValues.Add(balances);
                    }
                }
            }
            catch (Exception e)
            {
                EventLog.WriteEntry("JalvaTec tormeTro Host Sync - AccountsBalancesJsonParser: ", e.Message, EventLogEntryType.Error);
                throw new JsonFormatException("Format error", e);
            }

            return cacheBalances;
        }
    }
}
