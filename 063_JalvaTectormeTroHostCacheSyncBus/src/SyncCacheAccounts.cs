/*
 * Syncs account data from the policy sync service into the local cache and tracks progress in the
 * "PolicyControlAccountID" control row. With no row, GetCacheAccounts triggers
 * UpdateCache.SetCacheData(true), then asks from id 0 and stores only the returned id. With a row
 * it asks from the stored id. On a Stream result, a forced sync only stores the new id. A normal
 * sync parses the CacheAccounts data, removes the listed users, refreshes domain and cost account
 * data, the storage quota and the users, and stores the new id last. The static helpers fetch
 * numbered data sets through SyncUpdateData and write them with UpdateDB.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO;
using JalvaTec.tormeTro.Host.Cache.Common.Log;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers.Entities;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers.JsonParsers;
using JalvaTec.tormeTro.Host.Cache.Sync.DC;
using ServerSettings = JalvaTec.tormeTro.Host.Business.ServerSettings;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business
{
    public class SyncCacheAccounts
    {
        public void GetCacheAccounts(bool isForceSync)
        {
            string lastSyncId;

            string enterpriseKey = string.Empty;

            // Cloud uses the cloud key, and Hybrid uses the 360 key only when its flag is set.
            // Local, or any other type, keeps an empty key.
            switch (JalvaTec.tormeTro.Host.Business.Settings.ServerType)
            {
                case (ServerSettings.ServerType.Cloud):
                    enterpriseKey = ServerSettings.CloudTormetro.EnterpriseKeyCloud;
                    break;
                case (ServerSettings.ServerType.Hybrid):
                    enterpriseKey = ServerSettings.HybridTormetro.IsUseEnterpriseKeyFor360 ? ServerSettings.HybridTormetro.EnterpriseKey360 : string.Empty;
                    break;
                case (ServerSettings.ServerType.Local):
                    enterpriseKey = string.Empty;
                    break;
            }

            Logger.Debug("GetCacheAccounts Inicio");
            var repositorioAdoControlUpdate = new RepositorioAdoControlUpdate();
            ControlUpdate controlAccountId = repositorioAdoControlUpdate.RetrieveByControlIdName("PolicyControlAccountID");
            if (controlAccountId == null)
            {

                Logger.Debug("Sem  controlAccountId salva id 0");
                //Callback para atualziar cache
                new UpdateCache().SetCacheData(true); 

                // After the cache refresh, the call from id 0 only obtains the current lastSyncId;
                // its returned data is not parsed.
                var syncData2 = new SyncPolicies();
                syncData2.GetCacheAccounts(enterpriseKey, 0, out lastSyncId);
                SalveLastId(lastSyncId, "PolicyControlAccountID");
            }
            else
            {
                // The stored control value is the id the service continues from.
                int lastSyncIdInt = Convert.ToInt32(controlAccountId.Value);
                Logger.Debug("GetCacheAccounts Inicio");
                var syncData3 = new SyncPolicies();
                object syncResults2 = syncData3.GetCacheAccounts(enterpriseKey, lastSyncIdInt, out lastSyncId);
                if (syncResults2 is Stream)
                {
                    // A forced sync skips parsing and just moves the stored id forward, so the
                    // changes in this batch are not written to the local tables.
                    if (isForceSync)
                    {
                        Logger.Debug("Force GetCacheAccounts SalveLastId ", lastSyncId);
                        SalveLastId(lastSyncId, "PolicyControlAccountID");
                    }
                    else
                    {
                        // Any exception in parsing or writing is logged and swallowed. SalveLastId
                        // is the last step inside the try, so a failure leaves the stored id
                        // unchanged and the next run asks from the same id again.
                        try
                        {
                            var parserDataAttachment = new DataAttachmentParser();
                            var data = (string)parserDataAttachment.Parse((Stream)syncResults2);

                            var CacheAccounts = (CacheAccounts)new CacheAccountsJsonParser().Parse(data);
                            Logger.Debug("Realizando RemoveUsers no banco,  " +  "GetCacheAccounts");
                            // Removals run first and users are written last. UpdateUser itself
                            // refreshes domain groups before it rebuilds any group links.
                            RemoveUsers(CacheAccounts.RemovedUsers);
                            Logger.Debug("Realizando UpdadeDomain no banco,  " + "GetCacheAccounts");
                            UpdadeDomain();
                            Logger.Debug("Realizando UpdadeCostAccount no banco,  " +  "GetCacheAccounts");
                            UpdadeCostAccount();
                            Logger.Debug("Realizando UpdateReleaseStorageQuota no banco,  " + "GetCacheAccounts");
                            UpdateReleaseStorageQuota(CacheAccounts.ReleaseStorageQuota);
                            Logger.Debug("Realizando UpdateUser no banco, " + "GetCacheAccounts");
                            UpdateUser(CacheAccounts.Users);
                            Logger.Debug("Realizando SalveLastId  no banco , " + "GetCacheAccounts", lastSyncId);
                            SalveLastId(lastSyncId, "PolicyControlAccountID");
                            CacheAccounts = null;
                            Logger.Debug("Final GetCacheAccounts");

                        }
                        catch (Exception e)
                        {
                            Logger.Debug("GetCacheAccounts Error", e.Message);
                        }

                    }
                }
            }
        }
        /// <summary>
        /// Refreshes domain groups once. Then, for each user, it inserts or updates the row,
        /// rebuilds the user's group links and, when the user carries a quota, writes that quota as
        /// well.
        /// </summary>
        private void UpdateUser(List<User> users)
        {
            UpdadeDomainGroups();

            RepositorioAdoUser repositorioAdoUser = new RepositorioAdoUser();

            foreach (User user in users)
            {
                // New users are inserted and existing ones are updated; in both cases the group
                // links are rebuilt.
                var existingUser = repositorioAdoUser.Retrieve(user.UserID);
                if (existingUser == null)
                {
                    new RepositorioAdoUser().Insert(user);
                    UpdadeUserDomainGroups(user.UserID, user.GroupsList);
                }
                else
                {
                    new RepositorioAdoUser().UpdateCacheUser(user);
                    UpdadeUserDomainGroups(user.UserID, user.GroupsList);
                }

                // A null per-user quota is skipped; UpdateReleaseStorageQuota would also ignore
                // it.
                if (user.ReleaseStorageQuota != null)
                    UpdateReleaseStorageQuota(user.ReleaseStorageQuota);
            }

            repositorioAdoUser = null;
        }
        /// <summary>
        /// Deletes each listed user by UserID; an empty list deletes nothing.
        /// </summary>
        private static void RemoveUsers(List<User> removedUsers)
        {
            RepositorioAdoUser repositorio = new RepositorioAdoUser();

            foreach (User user in removedUsers)
            {
                repositorio.RemoveByUserId(user.UserID);
            }
        }
        /// <summary>
        /// Fetches data set 2 from SyncUpdateData. The same number selects the parser from
        /// ParseFactory and is passed to UpdateDB.Updade, so all three uses must match. The out
        /// value from GetData is discarded.
        /// </summary>
        private static void UpdadeDomain()
        {
            var syncData = new SyncUpdateData();

            var enterpriseKey = "";

            switch (JalvaTec.tormeTro.Host.Business.Settings.ServerType)
            {
                case (ServerSettings.ServerType.Cloud):
                    enterpriseKey = ServerSettings.CloudTormetro.EnterpriseKeyCloud;
                    break;
                case (ServerSettings.ServerType.Hybrid):
                    enterpriseKey = ServerSettings.HybridTormetro.IsUseEnterpriseKeyFor360 ? ServerSettings.HybridTormetro.EnterpriseKey360 : string.Empty;
                    break;
                case (ServerSettings.ServerType.Local):
                    enterpriseKey = string.Empty;
                    break;
            }

            //Tipo 2
            var data = syncData.GetData(enterpriseKey, 2, out _);
            UpdateDB.Updade(ParseFactory.CreateParse(2).Parse(data), 2);

        }
        /// <summary>
        /// Follows the same steps as UpdadeDomain with data set 3; the number must match in
        /// GetData, CreateParse and Updade.
        /// </summary>
        private static void UpdadeCostAccount()
        {
            var syncData = new SyncUpdateData();

            var enterpriseKey = "";

            switch (JalvaTec.tormeTro.Host.Business.Settings.ServerType)
            {
                case (ServerSettings.ServerType.Cloud):
                    enterpriseKey = ServerSettings.CloudTormetro.EnterpriseKeyCloud;
                    break;
                case (ServerSettings.ServerType.Hybrid):
                    enterpriseKey = ServerSettings.HybridTormetro.IsUseEnterpriseKeyFor360 ? ServerSettings.HybridTormetro.EnterpriseKey360 : string.Empty;
                    break;
                case (ServerSettings.ServerType.Local):
                    enterpriseKey = string.Empty;
                    break;
            }

            //Tipo 3
            var data = syncData.GetData(enterpriseKey, 3, out _);
            UpdateDB.Updade(ParseFactory.CreateParse(3).Parse(data), 3);

        }
        /// <summary>
        /// Null input does nothing. Otherwise Remove() with no argument runs first, then the quota
        /// is looked up by UserID. A missing row is inserted. For an existing row, the incoming
        /// object first takes the stored ReleaserStorageQuotaID, so the update targets that row.
        /// </summary>
        private static void UpdateReleaseStorageQuota(ReleaseStorageQuota releaseStorageQuota)
        {
            if (releaseStorageQuota != null)
            {
                //remove if Exists
                new RepositorioAdoReleaseStorageQuota().Remove();
                ReleaseStorageQuota releaseStorageQuotaExists = new RepositorioAdoReleaseStorageQuota().RetrieveByUserId(releaseStorageQuota.UserID);
                if (releaseStorageQuotaExists == null)
                {
                    new RepositorioAdoReleaseStorageQuota().Insert(releaseStorageQuota);
                }
                else
                {
                    releaseStorageQuota.ReleaserStorageQuotaID = releaseStorageQuotaExists.ReleaserStorageQuotaID;
                    new RepositorioAdoReleaseStorageQuota().Update(releaseStorageQuota);
                }
            }
        }
        /// <summary>
        /// Follows the same fetch, parse and write steps with data set 4; it is called once at the
        /// start of each UpdateUser run.
        /// </summary>
        private static void UpdadeDomainGroups()
        {
            var syncData = new SyncUpdateData();

            var enterpriseKey = "";

            switch (JalvaTec.tormeTro.Host.Business.Settings.ServerType)
            {
                case (ServerSettings.ServerType.Cloud):
                    enterpriseKey = ServerSettings.CloudTormetro.EnterpriseKeyCloud;
                    break;
                case (ServerSettings.ServerType.Hybrid):
                    enterpriseKey = ServerSettings.HybridTormetro.IsUseEnterpriseKeyFor360 ? ServerSettings.HybridTormetro.EnterpriseKey360 : string.Empty;
                    break;
                case (ServerSettings.ServerType.Local):
                    enterpriseKey = string.Empty;
                    break;
            }

            //Tipo 4
            var data = syncData.GetData(enterpriseKey, 4, out _);

            UpdateDB.Updade(ParseFactory.CreateParse(4).Parse(data), 4);

        }
        /// <summary>
        /// Replaces a user's group links. Existing links for userId are removed first, then one
        /// UserDomainGroup is built per id in groupsList, each pointing at a User that holds only
        /// the UserID. Example: userId 7 with groups [3,5] ends with links (7,3) and (7,5). An
        /// empty list leaves the user with no links.
        /// </summary>
        private static void UpdadeUserDomainGroups(int userId, List<int> groupsList)
        {
            var repositorioAdoUsertDomainGroup = new RepositorioAdoUserDomainGroup();

            repositorioAdoUsertDomainGroup.Remove(userId);

            List<UserDomainGroup> userDomainGroups = new List<UserDomainGroup> { };

            if (groupsList.Count > 0)
            {
                foreach (UserDomainGroup userDomainGroup in groupsList.Select((userDomainId) =>
                {
                    var group = new UserDomainGroup
                    {
                        User = new User
                        {
                            UserID = userId
                        },
                        UserDomainGroupID = userDomainId
                    };
                    return group;
                }))
                {
                    // With SQL CE the rows are collected and written in one InsertAll call; other
                    // providers insert them row by row.
                    if (JalvaTec.tormeTro.Host.Cache.Business.Settings.DataProviderType == JalvaTec.tormeTro.Host.Cache.Business.DataAccess.DataProviderType.MicrosoftSQLCompactEdition)
                        userDomainGroups.Add(userDomainGroup);
                    else
                        repositorioAdoUsertDomainGroup.Insert(userDomainGroup);
                }
                // After the loop, the collected SQL CE rows are written in one call. For other
                // providers the list stays empty and this step is skipped.
                if (JalvaTec.tormeTro.Host.Cache.Business.Settings.DataProviderType == JalvaTec.tormeTro.Host.Cache.Business.DataAccess.DataProviderType.MicrosoftSQLCompactEdition)
                    repositorioAdoUsertDomainGroup.InsertAll(userDomainGroups);
            }
        }
        /// <summary>
        /// Upserts a control row after converting the id text with Convert.ToInt32; null becomes 0
        /// and non-numeric text throws FormatException.
        /// </summary>
        private void SalveLastId(string lastId, string cacheName)
        {
            var newControlUpdate = new ControlUpdate { ControlIdName = cacheName, Value = Convert.ToInt32(lastId) };
            var rep = new RepositorioAdoControlUpdate();
            if (rep.RetrieveByControlIdName(cacheName) == null)
            {
                rep.Insert(newControlUpdate);
            }
            else
            {
                rep.Update(newControlUpdate);
            }
        }
    }
}
