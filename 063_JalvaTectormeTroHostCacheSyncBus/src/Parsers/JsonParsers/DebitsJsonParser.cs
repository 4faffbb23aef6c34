/*
 * Turns the JSON answer to a debit upload into an AccountsBalancesList of domains, users and
 * per-user balances. It reads the cache's stored quota type once to decide how each balance value
 * is decoded. The ObjectName check runs before the try block, so a wrong answer type throws a bare
 * JsonFormatException with no event log entry. Any failure inside the try, including the
 * quota-settings read, is logged and rethrown wrapped.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO;
using JalvaTec.tormeTro.Host.Cache.Common.Exceptions;
using JalvaTec.tormeTro.Host.Cache.Common.Interfaces;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers.Entities;
using Newtonsoft.Json.Linq;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers.JsonParsers
{
    using Domain = JalvaTec.tormeTro.Host.Cache.Business.Domain;

    public class DebitsJsonParser : IParse
    {
        /// <summary>
        /// Parses the answer to SendDebits: the balances of the users whose debits were sent, in
        /// the CacheAccountsBalances form of GetBalances (ListObjects.DomainsList and
        /// ListObjects.AccountsList). Each account gives a user and one SyncBalancesValues per
        /// entry of its BalancesList; the balance format follows the stored quota type (1 mono
        /// pages, 2 "mono¬color", 3 a value). Accounts with unlimited quotas give no balances.
        /// </summary>
        public object Parse(string stringToParse)
        {
            var accountsBalancesList = new AccountsBalancesList
            {
                BalancesValueses = new List<SyncBalancesValues>(),
                Domains = new List<Domain>(),
                Users = new List<User>()
            };

            // Text that isn't JSON fails here with Json.NET's own reader exception, because this
            // call lies outside the try block.
            JObject jsonObj = JObject.Parse(stringToParse);

            if ((string)jsonObj["ObjectName"] != "CacheAccountsBalances")
            {
                throw new JsonFormatException();
            }

            try
            {
                foreach (var domainItem in (JArray)jsonObj["ListObjects"]["DomainsList"])
                {
                    accountsBalancesList.Domains.Add(new Domain
                    {
                        DomainID = (int)domainItem["DomainID"],
                        Name = (string)domainItem["DomainName"]
                    });
                }

                // The quota type is read once per answer rather than per account, so every balance
                // in this answer is decoded with the same type.
                int quotaType = new RepositorioAdoQuotaInfo().Retrieve().QuotasType;

                foreach (var account in (JArray)jsonObj["ListObjects"]["AccountsList"])
                {
                    // The account ID becomes the user ID. UnlimitedQuotas is converted from text,
                    // so it must read "True" or "False" in any case; a missing value gives false,
                    // and a value such as "1" throws and is reported as a format error.
                    var user = new User
                    {
                        UserID = (int)account["AccountID"],
                        LogonName = (string)account["LogonName"],
                        Domain = new Domain { DomainID = (int)account["DomainID"] },
                        UnlimitedQuota = Convert.ToBoolean((string)account["UnlimitedQuotas"])
                    };
                    accountsBalancesList.Users.Add(user);

                    // The user is already in Users, so unlimited accounts still appear there but
                    // add nothing to BalancesValueses.
                    if (user.UnlimitedQuota)
                        continue;

                    foreach (var balanceItem in (JArray)account["BalancesList"])
                    {
                        // IsCorporative arrives as numeric text, hence the byte step: "0" gives
                        // false and any other value up to 255 gives true.
                        var balance = new SyncBalancesValues
                        {
                            UserID = user.UserID,
                            IsCorporative = Convert.ToBoolean(Convert.ToByte((string)balanceItem["IsCorporative"]))
                        };
                        // A quota type other than 1, 2 or 3 matches no case, so the balance is
                        // still added with only UserID and IsCorporative set.
                        switch (quotaType)
                        {
                            case 1:
                                balance.PagesMono = (int)balanceItem["BalanceValue"];
                                break;
                            case 2:
                                // For example, "120¬15" gives 120 mono and 15 color pages. A value
                                // without the separator makes values[1] throw, which ends the
                                // whole parse as a format error.
                                string[] values = balanceItem["BalanceValue"].ToString().Split('¬');
                                balance.PagesMono = Convert.ToInt32(values[0]);
                                balance.PagesColor = Convert.ToInt32(values[1]);
                                break;
                            case 3:
                                // Invariant culture keeps the period as the decimal separator
                                // whatever the host's culture, so "12.50" reads as 12.50.
                                balance.Value = Convert.ToDecimal((string)balanceItem["BalanceValue"], CultureInfo.InvariantCulture);
                                break;
                        }
                        accountsBalancesList.BalancesValueses.Add(balance);
                    }
                }
            }
            catch (Exception e)
            {
                EventLog.WriteEntry("JalvaTec tormeTro Host Sync - DebitsJsonParser: ", e.Message, EventLogEntryType.Error);
                throw new JsonFormatException("Format error", e);
            }

            return accountsBalancesList;
        }
    }
}
