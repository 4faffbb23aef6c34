/*
 * Reads a CacheAccounts JSON message into a UserList, first taking the global release storage
 * quota from the root object and then building one User per ListObjects element. A user gets its
 * own ReleaseStorageQuota only when its element carries both per-user quota keys; otherwise that
 * property is left unset here. Each user also gets a domain reference by DomainID and its group
 * IDs. Any failure after the ObjectName check is logged and rethrown as JsonFormatException.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Cache.Common.Exceptions;
using JalvaTec.tormeTro.Host.Cache.Common.Interfaces;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers.Entities;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers.JsonParsers
{
    using Domain = JalvaTec.tormeTro.Host.Cache.Business.Domain;

    internal class UserJsonParser : IParse
    {
        public object Parse(string stringToParse)
        {
            var lstUsers = new UserList { Users = new List<User>() };
            var objeto = JObject.Parse(stringToParse);
            if ((string)objeto["ObjectName"] != "CacheAccounts")
            {
                var exception = new JsonFormatException();
                throw exception;
            }
            try
            {
                var data = (JArray)objeto["ListObjects"];

                //
                // Global Release Storage Quota
                //
                lstUsers.ReleaseStorageQuota = new ReleaseStorageQuota();
                // The global quota must be read before the loop, because enabled users without
                // their own value copy it. A missing root quota fails the long cast, while a
                // missing ReleaserStorageQuotaEnabled only makes Enable false.
                lstUsers.ReleaseStorageQuota.QuotaAllowed = (long) objeto["ReleaserStorageQuotasAllowed"];
                lstUsers.ReleaseStorageQuota.Enable = Convert.ToBoolean((string) objeto["ReleaserStorageQuotaEnabled"]);
                // UserID -1 marks this as the global record, whereas per-user quota records take
                // the account ID.
                lstUsers.ReleaseStorageQuota.UserID = -1;

                foreach (var item in data)
                {
                    var obj = new User();
                    obj.UserID = (int)item["AccountID"];
                    obj.LogonName = (string)item["LogonName"];
                    obj.FullName = (string)item["FullName"];
                    obj.Email = (string)item["Email"];

                    //
                    // Check if the WS as been upgraded, otherwise apply the
                    // Global Release Storage Quota to those users.
                    //
                    JToken quota = item["ReleaserStorageQuotasAllowed"];
                    JToken enable = item["ReleaseStorageQuotaEnabled"];
                    // Both keys must be present for a per-user quota to be built; a key holding
                    // JSON null still counts as present, because the indexer returns a null-valued
                    // token rather than null.
                    if (quota != null && enable != null)
                    {
                        obj.ReleaseStorageQuota = new ReleaseStorageQuota();
                        obj.ReleaseStorageQuota.UserID = (int) item["AccountID"];
                        obj.ReleaseStorageQuota.Enable =
                            Convert.ToBoolean((string) item["ReleaseStorageQuotaEnabled"]);
                        if (obj.ReleaseStorageQuota.Enable)
                        {
                            // A JSON null quota casts to a null string, so an enabled user with no
                            // value of its own inherits the global QuotaAllowed; for example, a
                            // global 500 with a per-user null gives 500.
                            if ((string) item["ReleaserStorageQuotasAllowed"] != null)
                            {
                                obj.ReleaseStorageQuota.QuotaAllowed = (long) item["ReleaserStorageQuotasAllowed"];
                            }
                            else
                            {
                                obj.ReleaseStorageQuota.QuotaAllowed = lstUsers.ReleaseStorageQuota.QuotaAllowed;
                            }
                        }
                        else
                        {
                            // A disabled per-user quota stores 0 whatever value was sent; for
                            // example, enabled false with 200 gives QuotaAllowed 0.
                            obj.ReleaseStorageQuota.QuotaAllowed = 0;
                        }
                    } //end upgrade

                    obj.AccountID = (int)item["CostAccountID"];
                    obj.HasAliases = Convert.ToBoolean((string)item["HasAliases"]);

                    if ((string)item["FullName"] != null)
                    {
                        obj.FullName = (string)item["FullName"];
                    }
                    if ((string)item["Email"] != null)
                    {
                        obj.Email = (string)item["Email"];
                    }

                    //
                    // CostAccounts are now associated to Domains instead of Users.
                    //
                    obj.Domain = new Domain();
                    // DomainID is required, and this Domain object carries only that ID.
                    obj.Domain.DomainID = (int) item["DomainID"];

                    // GroupsList must be present as an array of integers; an absent key makes the
                    // foreach throw and fails the whole message.
                    var groupsList = (JArray) item["GroupsList"];
                    obj.GroupsList = new List<int>();
                    foreach (var group in groupsList)
                    {
                        obj.GroupsList.Add((int) group);
                    }

                    lstUsers.Users.Add(obj);
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.EventLog.WriteEntry("JalvaTec tormeTro Host Sync: ", ex.Message, System.Diagnostics.EventLogEntryType.Error);
                var exception = new JsonFormatException("Format error", ex);
                throw exception;
            }

            return lstUsers;
        }
    }
}
