/*
 * Builds a Balances object from a JSON document whose ListObjects holds a DomainsList and an
 * AccountsList. Each account becomes one BalancesValues with its own BalancesList, filled by the
 * quota type read through RepositorioAdoQuotaInfo unless the account has unlimited quotas. A
 * "CacheCostAccountsBalances" document returns the empty object. Any other tag except
 * "CacheAccountsBalances" throws JsonFormatException, and field errors are logged and rethrown as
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
using System.Globalization;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers.JsonParsers
{
    public class BalancesJsonParser : IParse
    {
        public object Parse(string stringToParse)
        {
            var cacheBalances = new Balances();
            cacheBalances.BalancesValues = new List<Cache.Business.BalancesValues>();
            cacheBalances.DomainsList = new List<Entities.Domains>();

            JObject jsonObj = JObject.Parse(stringToParse);

            string objectName = (string)jsonObj["ObjectName"];

            // Documents tagged "CacheCostAccountsBalances" are accepted but yield both lists
            // empty, with no quota lookup.
            if (objectName == "CacheCostAccountsBalances")
            {
                return cacheBalances;
            }

            if (objectName != "CacheAccountsBalances")
            {
                throw new JsonFormatException();
            }

            try
            {
                foreach(var balances in (JArray)jsonObj["ListObjects"]["DomainsList"])
                {
                    var domains = new Entities.Domains();
                    domains.DomainId = (string) balances["DomainID"];
                    domains.DomainName = (string)balances["DomainName"];
                    cacheBalances.DomainsList.Add(domains);
                }

                JArray jsonObjCacheBalances = (JArray)jsonObj["ListObjects"]["AccountsList"];

                var repositorioAdoQuotaInfo = new RepositorioAdoQuotaInfo();
                int quotaType = repositorioAdoQuotaInfo.Retrieve().QuotasType;

                foreach (JToken balanceValues in jsonObjCacheBalances)
                {
                    var balances = new Cache.Business.BalancesValues();
                    balances.UserID = (int)balanceValues["AccountID"];
                    balances.LogonName = (string)balanceValues["LogonName"];
                    balances.DomainID = (int)balanceValues["DomainID"];
                    // UnlimitedQuotas arrives as text and goes through Convert.ToBoolean. A
                    // missing value counts as false, true or false match in any letter case, and
                    // other text throws and ends as JsonFormatException.
                    balances.UnlimitedQuotas = Convert.ToBoolean((string)balanceValues["UnlimitedQuotas"]);

                    balances.BalancesList = new List<Cache.Business.BalancesList>();
                    JArray jsonObjBalancesList = (JArray)balanceValues["BalancesList"];
                    // Unlimited accounts keep an empty BalancesList even if the JSON carries
                    // balances for them.
                    if (!balances.UnlimitedQuotas)
                    {
                        foreach (var balancesList in jsonObjBalancesList)
                        {
                            var balanceList = new Cache.Business.BalancesList();

                            // IsCorporative here is numeric text such as "0" or "1", read as a
                            // byte. Any non-zero byte counts as true.
                            byte iscorporative = Convert.ToByte((string)balancesList["IsCorporative"]);
                            balanceList.IsCorporative = Convert.ToBoolean(iscorporative);
                            switch (quotaType)
                            {
                                case 1:
                                    balanceList.PagesMono = (int)balancesList["BalanceValue"];
                                    break;
                                case 2:
                                    // Type 2 splits "120¬30" into PagesMono 120 and PagesColor 30.
                                    // Text without '¬' has no values[1], so the parse fails.
                                    string[] values = balancesList["BalanceValue"].ToString().Split('¬');
                                    balanceList.PagesMono = Convert.ToInt32(values[0]);
                                    balanceList.PagesColor = Convert.ToInt32(values[1]);
                                    break;
                                case 3:
                                    // string.ToString with a culture returns the same text, so the
                                    // balance is stored exactly as sent, without decimal
                                    // conversion.
                                    string _value = (string)balancesList["BalanceValue"];
                                    balanceList.BalanceValue=_value.ToString(CultureInfo.InvariantCulture);
                                    break;
                            }

                            balances.BalancesList.Add(balanceList);
                        }
                    }
                    // Every account is added, whether its quotas are limited or not.
                    cacheBalances.BalancesValues.Add(balances);
                }
            }
            catch (Exception e)
            {
                EventLog.WriteEntry("JalvaTec tormeTro Host Sync - BalancesJsonParser: ", e.Message, EventLogEntryType.Error);
                throw new JsonFormatException("Format error", e);
            }

            return cacheBalances;
        }
    }
}
