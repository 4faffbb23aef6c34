/*
 * Reads a JSON document tagged "CacheAccounts_v520" into a CacheAccounts object. It collects an
 * optional top-level storage quota setting and the users under ListObjects.Updated, each with
 * profile, domain, cost account, groups and an optional per-user storage quota. The ids under
 * ListObjects.Removed become users that carry only UserID. An empty ListObjects leaves both user
 * lists empty. A wrong tag throws JsonFormatException, and other failures are logged under a
 * UserJsonParser label and rethrown as JsonFormatException.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Cache.Common.Exceptions;
using JalvaTec.tormeTro.Host.Cache.Common.Interfaces;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers.Entities;
using Newtonsoft.Json.Linq;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers.JsonParsers
{
    class CacheAccountsJsonParser : IParse
    {
        public object Parse(string stringToParse)
        {
            var cacheAccounts = new CacheAccounts();
            cacheAccounts.Users = new List<User>();
            cacheAccounts.RemovedUsers = new List<User>();

            JObject jsonObj = JObject.Parse(stringToParse);

            if ((string)jsonObj["ObjectName"] != "CacheAccounts_v520")
            {
                throw new JsonFormatException();
            }

            try
            {
                var jsonObjCacheAccounts = (JToken)jsonObj["ListObjects"];

                // The top-level setting is built only when ReleaserStorageQuotaEnabled exists, and
                // ReleaserStorageQuotasAllowed must then convert to long. Its UserID is fixed at
                // -1 rather than an account id.
                if (jsonObj["ReleaserStorageQuotaEnabled"] != null)
                {
                    cacheAccounts.ReleaseStorageQuota = new ReleaseStorageQuota()
                    {
                        QuotaAllowed = (long)jsonObj["ReleaserStorageQuotasAllowed"],
                        Enable = Convert.ToBoolean((string)jsonObj["ReleaserStorageQuotaEnabled"]),
                        UserID = -1
                    };
                }

                // HasValues is false for an empty ListObjects object, which skips both loops.
                if (jsonObjCacheAccounts.HasValues)
                {
                    var jsonObjUpdated = jsonObjCacheAccounts["Updated"];
                    var jsonObjRemoved = jsonObjCacheAccounts["Removed"];

                    foreach (var updateUser in (IEnumerable<JToken>)jsonObjUpdated)
                    {
                        var user = new User();
                        user.UserID = (int)updateUser["AccountID"];
                        user.LogonName = (string)updateUser["LogonName"];
                        user.FullName = (string)updateUser["FullName"];
                        user.Email = (string)updateUser["Email"];

                        var jsonObjReleaseStorageQuotasAllowed = updateUser["ReleaserStorageQuotasAllowed"];
                        // The per-user enabled flag is read as ReleaseStorageQuotaEnabled, while
                        // the allowed value keeps the Releaser prefix. Both keys must be present
                        // for a per-user quota to be created.
                        var jsonObjReleaseStorageQuotaEnabled = updateUser["ReleaseStorageQuotaEnabled"];
                        if (jsonObjReleaseStorageQuotasAllowed != null && jsonObjReleaseStorageQuotaEnabled != null)
                        {
                            user.ReleaseStorageQuota = new ReleaseStorageQuota();
                            user.ReleaseStorageQuota.UserID = (int)updateUser["AccountID"];

                            user.ReleaseStorageQuota.Enable = Convert.ToBoolean((string)updateUser["ReleaseStorageQuotaEnabled"]);

                            // A disabled quota gets QuotaAllowed 0, and an enabled one must carry
                            // a value convertible to long.
                            if (user.ReleaseStorageQuota.Enable)
                            {
                                if ((string)updateUser["ReleaserStorageQuotasAllowed"] != null)
                                {
                                    user.ReleaseStorageQuota.QuotaAllowed = (long)updateUser["ReleaserStorageQuotasAllowed"];

                                }
                                else
                                {
                                    user.ReleaseStorageQuota.QuotaAllowed = (long)jsonObjReleaseStorageQuotasAllowed;
                                }
                            }
                            else
                            {
                                user.ReleaseStorageQuota.QuotaAllowed = 0;
                            }
                        }

                        // AccountID receives the cost account id, while UserID holds the JSON
                        // AccountID.
                        user.AccountID = (int)updateUser["CostAccountID"];
                        user.HasAliases = Convert.ToBoolean((string)updateUser["HasAliases"]);
                        if ((string)updateUser["FullName"] != null)
                        {
                            user.FullName = (string)updateUser["FullName"];
                        }
                        if ((string)updateUser["Email"] != null)
                        {
                            user.Email = (string)updateUser["Email"];
                        }

                        user.Domain = new Cache.Business.Domain();
                        // Only DomainID is set on the user's domain, and its name stays unset.
                        user.Domain.DomainID = (int)updateUser["DomainID"];

                        // GroupsList must be present, because a missing array makes the foreach
                        // throw and fails the whole parse.
                        JArray jsonObjGroupsList = (JArray)updateUser["GroupsList"];
                        user.GroupsList = new List<int>();
                        foreach (var index in jsonObjGroupsList)
                        {
                            user.GroupsList.Add((int)index);
                        }

                        cacheAccounts.Users.Add(user);
                    }

                    // Removed is a plain array of account ids, and each one becomes a User with
                    // only UserID set.
                    foreach (var user in jsonObjRemoved.Select(removedUser => new User
                    {
                        UserID = (int)removedUser
                    }))
                    {
                        cacheAccounts.RemovedUsers.Add(user);
                    }
                }

            }
            catch (Exception e)
            {
                // The event log label names UserJsonParser, so entries from this parser appear
                // under that name.
                EventLog.WriteEntry("JalvaTec tormeTro Host Sync - UserJsonParser: ", e.Message, EventLogEntryType.Error);
                throw new JsonFormatException("Format error", e);
            }

            return cacheAccounts;
        }
    }
}
