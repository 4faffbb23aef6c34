/*
 * Downloads the full account list from the server and mirrors it into the local cache database.
 * ExecuteSync marks the latest CacheAccounts status record as Processing, then fetches and parses
 * the user list. It deletes local users the server no longer lists and runs the domain, cost
 * account and domain group syncs. It then rebuilds release storage quotas and inserts or updates
 * each user with their group links. The update marker is saved under CACHE_NAME only after every
 * user is written, and the status record ends as FinishedSuccessfully, Canceled or Failed, with
 * exceptions rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers.Entities;
using tormeTro.Host.CacheSyncManager.Contracts;
using System.Threading;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business.ManagerSync.CacheSyncServices
{
    public class CacheUsersSyncService : CacheSyncService
    {
        private const int CACHE_ID = 1;
        /// <summary>
        /// Used both in log lines and as the key under which SaveLastId stores the server's update
        /// marker.
        /// </summary>
        private const string CACHE_NAME = "CacheAccounts";
        private readonly ICacheSyncExecutionInfoService _cacheSyncExecutionInfoService;

        public CacheUsersSyncService()
        {
            _cacheSyncExecutionInfoService = new CacheSyncExecutionInfoService();
        }


        public override void ExecuteSync(CancellationToken token)
        {
            logger.InfoFormat("Inicio do processo de sincronia: {0}", CACHE_NAME);
            logger.Info("Buscando ultimo status de sincronia no banco de dados.");

            // May return null; every status write below is guarded, so the sync still runs without
            // a status record.
            var cacheSyncExecutionInfo = _cacheSyncExecutionInfoService.RetrieveLastStatusByType(CacheSyncType.CacheAccounts);

            try
            {
                var syncUpdateData = new SyncUpdateData();
                var lastUpdate = string.Empty;

                if (cacheSyncExecutionInfo != null)
                {
                    logger.Info("Atualizando status de sincronia no banco de dados.");
                    cacheSyncExecutionInfo.UpdateStatus(CacheSyncStatus.Processing);
                    _cacheSyncExecutionInfoService.UpdateSyncExecutionInfo(cacheSyncExecutionInfo);
                }

                // Cancellation is checked here and after parsing. Later steps see the token only
                // through the nested sync services, and the user loop has no checkpoint.
                CheckForCancelationRequested(token);


                logger.InfoFormat("Baixando informações do servidor");
                // The out parameter lastUpdate receives the server's update marker, which is saved
                // only at the end of a fully successful pass.
                var returnCndServer = syncUpdateData.GetData(EnterpriseKey, 1, out lastUpdate);

                // The cast to UserList throws if the parser for type 1 returns anything else, and
                // that is recorded as Failed.
                var cacheUsersParse = (UserList)ParseFactory.CreateParse(1).Parse(returnCndServer);
                logger.InfoFormat("Informações do servidor recebidas com sucesso ");

                CheckForCancelationRequested(token);


                logger.InfoFormat("Iniciando remoção de usuários");
                // Only the user IDs from the server list are passed; RemoveUsers decides which
                // local users are kept.
                RemoveUsers(new List<int>(Array.ConvertAll(cacheUsersParse.Users.ToArray(), delegate(User user)
                {
                    return user.UserID;
                })));
                logger.InfoFormat("Remoção de usuários concluido com sucesso");

                logger.InfoFormat("Iniciando atualização de dominios");
                // The three nested syncs share the token and run before any user row is written.
                // An exception from any of them propagates here and marks this run Canceled or
                // Failed.
                new CacheDomainsSyncService().ExecuteSync(token);

                logger.InfoFormat("Iniciando atualização de contas");
                new CacheCostAccountSyncService().ExecuteSync(token);

                logger.InfoFormat("Iniciando atualização de grupos");
                new CacheDomainGroupSyncService().ExecuteSync(token);

                // All user-to-group links are removed, and Remove is called on the quota
                // repository, before quotas and links are rewritten from the server data below.
                new RepositorioAdoUserDomainGroup().RemoveAll();

                new RepositorioAdoReleaseStorageQuota().Remove();

                logger.InfoFormat("Iniciando atualização de ReleaseStorageQuota");
                // The list-level quota is written unconditionally and UpdateReleaseStorageQuota
                // dereferences it, so it must not be null.
                UpdateReleaseStorageQuota(cacheUsersParse.ReleaseStorageQuota);
                logger.InfoFormat("Atualização de ReleaseStorageQuota concluido com sucesso");

                logger.InfoFormat("Iniciando atualização de usuários");
                foreach (var user in cacheUsersParse.Users)
                {
                    // Upsert by UserID: unknown IDs are inserted and existing ones updated, and
                    // group links are refreshed either way.
                    var userDB = new RepositorioAdoUser().Retrieve(user.UserID);
                    if(userDB == null)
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


                // Saving the marker after the loop means a failure mid-loop leaves the previously
                // stored marker unchanged.
                SaveLastId(lastUpdate, CACHE_NAME);
                logger.InfoFormat("Atualização de usuários concluido com sucesso");

                if (cacheSyncExecutionInfo != null)
                {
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

                logger.DebugFormat("Erro na sincronia {0}", ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Deletes local users missing from the server list, but keeps any that have a PIN, a
        /// physical access record, a local pass record or a sync balances record. An empty list
        /// returns at once, so an empty server response deletes nothing. Example: server IDs [1,2]
        /// and local users 1, 2 and 3, where 3 has no PIN and no linked records, removes only user
        /// 3.
        /// </summary>
        private static void RemoveUsers(List<int> usersIDsOnServer)
        {

            if(usersIDsOnServer.Count == 0)
            {
                return;
            }

            var users = new RepositorioAdoUser().RetrieveAll();
            // The filter is deferred and runs during the foreach. For each candidate it does a
            // linear Contains over the server IDs and up to three repository lookups.
            var userFromSyncPrint = users.Where(user =>
                    !usersIDsOnServer.Contains(user.UserID)
                    && string.IsNullOrEmpty(user.Pin)
                    && new RepositorioAdoUserPhysicalAccess().RetrieveByUser(user.UserID) == null
                    && new RepositorioAdoUserLocalPass().Retrieve(user.UserID) == null
                    && new RepositorioAdoSyncBalancesValues().RetrieveByUserId(user.UserID) == null
                );

            foreach (var user in userFromSyncPrint)
            {
                new RepositorioAdoUser().RemoveByUserId(user.UserID);
            }
        }

        /// <summary>
        /// Replaces a user's group links only when the existing-link lookup is non-null and
        /// groupsList is non-empty; an empty groupsList leaves current links as they are.
        /// groupsList must not be null. Example on a non-CE provider: user 7 with groups [3,5]
        /// becomes Remove(7), then Insert for (7,3) and (7,5).
        /// </summary>
        private static void UpdadeUserDomainGroups(int userId, List<int> groupsList)
        {

            var repositorioUserDomainGroup = new RepositorioAdoUserDomainGroup();
            var userDomainGroups = repositorioUserDomainGroup.RetrieveAllByUser(userId);

            if (userDomainGroups != null && groupsList.Count > 0)
            {
                repositorioUserDomainGroup.Remove(userId);

                foreach (var userDomainGroupId in groupsList)
                {

                    var userDomainGroup = new UserDomainGroup()
                    {
                        User = new User()
                        {
                            UserID = userId
                        },
                        UserDomainGroupID = userDomainGroupId
                    };

                    // On SQL CE the new links are gathered and written in one InsertAll; other
                    // providers insert one row at a time.
                    if (Settings.DataProviderType == DataProviderType.MicrosoftSQLCompactEdition)
                    {
                        // New links are appended to the list retrieved before Remove, and that
                        // whole list is what InsertAll receives below.
                        userDomainGroups.Add(userDomainGroup);
                    } 
                    else
                    {
                        repositorioUserDomainGroup.Insert(userDomainGroup);
                    }
                }

                if (Settings.DataProviderType == DataProviderType.MicrosoftSQLCompactEdition)
                {
                    repositorioUserDomainGroup.InsertAll(userDomainGroups);
                }
            }
        }

        /// <summary>
        /// Upsert keyed by UserID; releaseStorageQuota must not be null. On update it copies the
        /// stored ReleaserStorageQuotaID into the caller's object so Update targets the existing
        /// row, which changes that object as a side effect.
        /// </summary>
        private static void UpdateReleaseStorageQuota(ReleaseStorageQuota releaseStorageQuota)
        {
            var releaseStorageDb = new RepositorioAdoReleaseStorageQuota().RetrieveByUserId(releaseStorageQuota.UserID);
            if (releaseStorageDb == null)
            {
                new RepositorioAdoReleaseStorageQuota().Insert(releaseStorageQuota);
            }
            else
            {
                releaseStorageQuota.ReleaserStorageQuotaID = releaseStorageDb.ReleaserStorageQuotaID;
                new RepositorioAdoReleaseStorageQuota().Update(releaseStorageQuota);
            }
        }
    }
}
