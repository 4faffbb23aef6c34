/*
 * Applies incremental account changes from the server to the local cache. ExecuteSync reads the
 * stored PolicyControlAccountID marker; if there is none, it only flags the cache, fetches from 0
 * and saves the returned marker, writing no users. Otherwise it fetches changes since the stored
 * value and decodes the stream attachment into JSON and then a CacheAccounts object. It deletes
 * the removed users, runs the domain and cost account syncs, writes the release storage quota and
 * runs the domain group sync. It then upserts users with their accounts, groups and quotas before
 * saving the new marker. The status record moves from Processing to FinishedSuccessfully, Canceled
 * or Failed, and exceptions are rethrown.
 */
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers.Entities;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers.JsonParsers;
using JalvaTec.tormeTro.Host.Cache.Sync.DC;
using tormeTro.Host.CacheSyncManager.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business.ManagerSync.CacheSyncServices
{
    public class CacheUsersV2SyncService : CacheSyncService
    {
        private readonly ICacheSyncExecutionInfoService _cacheSyncExecutionInfoService;
        private readonly IRepositorioControlUpdate _repositorioControlUpdate;
        /// <summary>
        /// Created once per instance in the constructor; the quota repository is reused by every
        /// UpdateReleaseStorageQuota call in a run.
        /// </summary>
        private readonly IRepositorioReleaseStorageQuota _repositorioReleaseStorageQuota;

        public CacheUsersV2SyncService()
        {
            _cacheSyncExecutionInfoService = new CacheSyncExecutionInfoService();
            _repositorioControlUpdate = new RepositorioAdoControlUpdate();
            _repositorioReleaseStorageQuota = new RepositorioAdoReleaseStorageQuota();
        }

        public override void ExecuteSync(CancellationToken token)
        {
            logger.InfoFormat("GetCacheAccounts Inicio");
            string cacheLastUpdateDateTime;
            // May be null; each status write is guarded, so the sync proceeds without one.
            var cacheSyncExecutionInfo = _cacheSyncExecutionInfoService.RetrieveLastStatusByType(CacheSyncType.CacheAccounts);
            try
            {
                if (cacheSyncExecutionInfo != null)
                {
                    logger.Info("Atualizando status de sincronia no banco de dados.");
                    cacheSyncExecutionInfo.UpdateStatus(CacheSyncStatus.Processing);
                    _cacheSyncExecutionInfoService.UpdateSyncExecutionInfo(cacheSyncExecutionInfo);
                }

                // The control row named PolicyControlAccountID holds the marker from the last
                // completed pass and decides between the first-run and incremental paths.
                var controlUpdate = _repositorioControlUpdate.RetrieveByControlIdName("PolicyControlAccountID");

                if (controlUpdate == null)
                {
                    logger.InfoFormat("Sem  controlAccountId salva id 0");
                    // First run: the result of GetCacheAccounts is discarded, so this pass only
                    // records a starting marker, and the next run takes the incremental path.
                    new UpdateCache().SetCacheData(true);
                    new SyncPolicies().GetCacheAccounts(EnterpriseKey, 0, out cacheLastUpdateDateTime);
                    SaveLastId(cacheLastUpdateDateTime, "PolicyControlAccountID");
                }
                else
                {
                    int controlAccountId;

                    
                    // Throws FormatException on a non-numeric stored value, which the catch below
                    // records as Failed.
                    controlAccountId = Convert.ToInt32(controlUpdate.Value);

                    CheckForCancelationRequested(token);

                    logger.InfoFormat("GetCacheAccounts Inicio");
                    // The stored value is sent as the starting point; cacheLastUpdateDateTime
                    // receives the marker to save once this batch is applied.
                    var result = new SyncPolicies().GetCacheAccounts(EnterpriseKey, controlAccountId, out cacheLastUpdateDateTime);
                    // Any result that is not a stream is skipped silently; the marker is not
                    // advanced and the run still ends as FinishedSuccessfully.
                    if (result is System.IO.Stream)
                    {
                        var dataAttachmentParser = new DataAttachmentParser();
                        // The attachment parser turns the stream into a string, and the cast
                        // throws if it returns anything else.
                        string resultJson = (string)dataAttachmentParser.Parse((System.IO.Stream)result);

                        var cacheJsonParser = new CacheAccountsJsonParser();
                        var cacheAccounts = (CacheAccounts)cacheJsonParser.Parse(resultJson);

                        CheckForCancelationRequested(token);
                        logger.InfoFormat("Realizando RemoveUsers no banco");
                        // Removed users are deleted before anything is written. After this point,
                        // cancellation is checked only inside the nested syncs.
                        RemoveUsers(cacheAccounts.RemovedUsers);

                        logger.InfoFormat("Realizando UpdadeDomain no banco");
                        new CacheDomainsSyncService().ExecuteSync(token);

                        logger.InfoFormat("Realizando UpdadeCostAccount no banco");
                        new CacheCostAccountSyncService().ExecuteSync(token);

                        logger.InfoFormat("Realizando UpdateReleaseStorageQuota no banco");
                        // The list-level quota is applied between the cost account and group
                        // syncs; UpdateReleaseStorageQuota skips a null value.
                        UpdateReleaseStorageQuota(cacheAccounts.ReleaseStorageQuota);

                        logger.InfoFormat("Realizando UpdateUser no banco");
                        // Domain groups are synced before users because UpdadeUserDomainGroups
                        // links a user only to groups already found in the local group table.
                        new CacheDomainGroupSyncService().ExecuteSync(token);
                        UpdateUser(cacheAccounts.Users);

                        logger.InfoFormat("Realizando SalveLastId  no banco {0}", cacheLastUpdateDateTime);
                        // Saved only after all users are written, so an earlier failure leaves the
                        // previous marker in place for the next run.
                        SaveLastId(cacheLastUpdateDateTime, "PolicyControlAccountID");

                        cacheAccounts = null;
                        logger.InfoFormat("Final GetCacheAccounts");
                    }
                    
                }

                if (cacheSyncExecutionInfo != null)
                {
                    logger.Info("Atualizando status de sincronia no banco de dados.");
                    cacheSyncExecutionInfo.UpdateStatus(CacheSyncStatus.FinishedSuccessfully);
                    _cacheSyncExecutionInfoService.UpdateSyncExecutionInfo(cacheSyncExecutionInfo);
                }
            }
            catch (OperationCanceledException ex)
            {
                if (cacheSyncExecutionInfo != null)
                {
                    cacheSyncExecutionInfo.UpdateStatus(CacheSyncStatus.Canceled, ex);
                    _cacheSyncExecutionInfoService.UpdateSyncExecutionInfo(cacheSyncExecutionInfo);
                }

                logger.DebugFormat("Sincronia cancelada: {0}", ex.ToString());
                throw;
            }
            catch (Exception ex)
            {
                if (cacheSyncExecutionInfo != null)
                {
                    cacheSyncExecutionInfo.UpdateStatus(CacheSyncStatus.Failed, ex);
                    _cacheSyncExecutionInfoService.UpdateSyncExecutionInfo(cacheSyncExecutionInfo);
                }
                logger.DebugFormat("Erro na sincronia de usuários: {0}", ex.ToString());
                throw;
            }
          
        }

        /// <summary>
        /// Upserts each user by UserID. If the user's AccountID is not stored locally, it first
        /// inserts a placeholder Account with empty Name and Code, so every written user's
        /// AccountID is present in the account table. Group links are rebuilt for every user, and a
        /// per-user quota is applied only when present. Example: a user with AccountID 12 not in
        /// the cache produces Account {12, "", ""} before the user row.
        /// </summary>
        private void UpdateUser(List<User> users)
        {
            var repositorioUser = new RepositorioAdoUser();

            foreach (var user in users)
            {
                var userResult = repositorioUser.Retrieve(user.UserID);
                var account = new RepositorioAdoAccount().Retrieve(user.AccountID);
                if (account == null)
                {
                    new RepositorioAdoAccount().Insert(
                        new Account()
                        {
                            AccountID = user.AccountID,
                            Name = "",
                            Code = ""
                        }
                    );
                }

                if (userResult == null)
                {
                    new RepositorioAdoUser().Insert(user);
                    UpdadeUserDomainGroups(user.UserID, user.GroupsList);
                }
                else
                {
                    new RepositorioAdoUser().UpdateCacheUser(user);
                    UpdadeUserDomainGroups(user.UserID, user.GroupsList);
                }

                if (user.ReleaseStorageQuota != null)
                {
                    UpdateReleaseStorageQuota(user.ReleaseStorageQuota);
                }
            }

            repositorioUser = null;
        }

        /// <summary>
        /// Deletes every listed user by ID with no further checks; an empty list does nothing and a
        /// null list throws.
        /// </summary>
        private static void RemoveUsers(List<User> removedUsers)
        {
            var repositorioUser = new RepositorioAdoUser();
            foreach (var user in removedUsers)
            {
                repositorioUser.RemoveByUserId(user.UserID);
            }
        }

        /// <summary>
        /// Null input does nothing. Remove is called on the repository before the lookup by UserID.
        /// If a row is found, its ReleaserStorageQuotaID is copied into the incoming object for
        /// Update; otherwise the quota is inserted.
        /// </summary>
        private void UpdateReleaseStorageQuota(ReleaseStorageQuota releaseStorageQuota)
        {
            if (releaseStorageQuota != null)
            {
                _repositorioReleaseStorageQuota.Remove();
                var releaseStoragequotaDB = _repositorioReleaseStorageQuota.RetrieveByUserId(releaseStorageQuota.UserID);
                if (releaseStoragequotaDB == null)
                {
                    _repositorioReleaseStorageQuota.Insert(releaseStorageQuota);
                }
                else
                {
                    releaseStorageQuota.ReleaserStorageQuotaID = releaseStoragequotaDB.ReleaserStorageQuotaID;
                    _repositorioReleaseStorageQuota.Update(releaseStorageQuota);
                }
            }
        }

        /// <summary>
        /// Always clears the user's links first, so an empty groupsList leaves the user with no
        /// groups. Each requested ID is kept only if the domain group exists locally. Example:
        /// groups [3,9] where only 3 exists yields a single link for group 3.
        /// </summary>
        private static void UpdadeUserDomainGroups(int userId, List<int> groupsList)
        {
            var repositorioDomainGroup = new RepositorioAdoDomainGroup();
            var repositorioUserDomainGroup = new RepositorioAdoUserDomainGroup();
            repositorioUserDomainGroup.Remove(userId);

            var domainGroups = new List<UserDomainGroup>();
            if (groupsList.Count > 0)
            {
                // Select is lazy and is enumerated once by the foreach below.
                var userDomainGroups = groupsList.Select(
                    userDomainId =>
                    new UserDomainGroup()
                    {
                        User = new User()
                        {
                            UserID = userId
                        },
                        UserDomainGroupID = userDomainId
                    }
                );

                foreach (var userDomainGroup in userDomainGroups)
                {
                    var domainGroup = repositorioDomainGroup.Retrieve(userDomainGroup.UserDomainGroupID);
                    if (domainGroup != null)
                    {
                        // On SQL CE, matching links are collected into a new list and written with
                        // one InsertAll; other providers insert each link as it is found.
                        if (Settings.DataProviderType == DataProviderType.MicrosoftSQLCompactEdition)
                        {
                            domainGroups.Add(userDomainGroup);
                        }
                        else
                        {
                            repositorioUserDomainGroup.Insert(userDomainGroup);
                        }
                    }
                }

                if (Settings.DataProviderType == DataProviderType.MicrosoftSQLCompactEdition)
                {
                    repositorioUserDomainGroup.InsertAll(domainGroups);
                }
            }
        }
    }
}
