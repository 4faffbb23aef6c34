/*
 * Runs one credentials cache sync. It marks the last CacheCredentials execution record as
 * Processing, fetches account data for EnterpriseKey, and parses it from a stream to a JSON string
 * to a Credentials object. It then rewrites the local cache in a fixed order: aliases are removed
 * and two control rows are reset, users missing from the feed are removed, and
 * CredentialsSyncUtils updates domains, the multi-physical-access parameter and user credentials.
 * The status record ends as FinishedSuccessfully, Canceled or Failed, and both failure kinds are
 * rethrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO;
using JalvaTec.tormeTro.Host.Cache.Business.Manager;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers.Entities;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers.JsonParsers;
using JalvaTec.tormeTro.Host.Cache.Sync.DC;
using tormeTro.Host.CacheSyncManager.Contracts;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business.ManagerSync.CredentialsSyncServices
{
    public class CredentialsSyncService : CacheSyncService
    {

        /// <summary>
        /// Created once per service instance; it builds its own repositories and logger in its
        /// constructor.
        /// </summary>
        private CredentialsSyncUtils _credentialsSyncUtils;

        public CredentialsSyncService()
        {
            _credentialsSyncUtils = new CredentialsSyncUtils();
        }

        public override void ExecuteSync(CancellationToken token)
        {
            SyncCredentials syncCredentials = new SyncCredentials();
            // This read is outside the try block, so an exception here propagates without any
            // status being written. A null result still lets the sync run; only the status updates
            // are skipped.
            CacheSyncExecutionInfo syncExecutionInfo = cacheSyncExecutionInfoService.RetrieveLastStatusByType(CacheSyncType.CacheCredentials);
            try
            {
                // Cancellation is checked only here and after the fetch. Once parsing starts, the
                // cache writes run to the end even if the token is cancelled.
                CheckForCancelationRequested(token);

                if (syncExecutionInfo != null)
                {
                    logger.Info("Atualizando status de sincronia no banco de dados.");
                    syncExecutionInfo.UpdateStatus(CacheSyncStatus.Processing, null);
                    cacheSyncExecutionInfoService.UpdateSyncExecutionInfo(syncExecutionInfo);
                }

                // The result is typed as object. Only a Stream is parsed, so any other result
                // skips all cache changes and still ends with the status set to FinishedSuccessfully.
                object memoryStream = syncCredentials.GetAccountsData(EnterpriseKey);
                CheckForCancelationRequested(token);

                if (memoryStream is Stream)
                {
                    var attachmentParser = new DataAttachmentParser();
                    var jsonString = (string)attachmentParser.Parse((Stream)memoryStream);
                    var credentials = (Credentials)new CredentialsJsonParser().Parse(jsonString);

                    logger.InfoFormat("Relizando RemoveUserAlias no banco, GetAccountsData");
                    RemoveUserAlias();
                    logger.InfoFormat("Relizando RemoveUsers no banco, GetAccountsData");
                    RemoveUsers(credentials);
                    logger.InfoFormat("Realizando UpdateDomains no banco, GetAccountsData");
                    _credentialsSyncUtils.UpdateDomains(credentials.Domains);
                    logger.InfoFormat("Realizando UpdateParameters no banco, GetAccountsData");
                    _credentialsSyncUtils.UpdateParameters(credentials.AllowedMultiPhysicalAccess);
                    logger.InfoFormat("Relizando UpdateUsersCredentials no banco, GetAccountsData");
                    _credentialsSyncUtils.UpdateUsersCredentials(credentials.UsersCredentialses);
                }

                if (syncExecutionInfo != null)
                {
                    logger.Info("Atualizando status de sincronia no banco de dados.");
                    syncExecutionInfo.UpdateStatus(CacheSyncStatus.FinishedSuccessfully, null);
                    cacheSyncExecutionInfoService.UpdateSyncExecutionInfo(syncExecutionInfo);
                }
            }
            catch (OperationCanceledException ex)
            {
                // Because OperationCanceledException is caught before Exception, a cancellation is
                // recorded as Canceled and never reaches the Failed handler below.
                if (syncExecutionInfo != null)
                {
                    syncExecutionInfo.UpdateStatus(CacheSyncStatus.Canceled, ex);
                    cacheSyncExecutionInfoService.UpdateSyncExecutionInfo(syncExecutionInfo);
                }
                logger.DebugFormat("Sincronia cancelada: {0}", ex.ToString());
                throw;
            }
            catch (Exception ex)
            {
                if (syncExecutionInfo != null)
                {
                    syncExecutionInfo.UpdateStatus(CacheSyncStatus.Failed, ex);
                    cacheSyncExecutionInfoService.UpdateSyncExecutionInfo(syncExecutionInfo);
                }

                logger.DebugFormat("Erro na sincronia: {0} ", ex.ToString());
                throw;
            }
        }
        /// <summary>
        /// Calls the parameterless Remove on the alias repository and sets the CacheAccounts and
        /// CacheAccountsAliases control rows to 0. ExecuteSync runs this before any user writes.
        /// </summary>
        private void RemoveUserAlias()
        {
            var userAliasDataAccess = new RepositorioAdoUserAlias();
            userAliasDataAccess.Remove();
            new RepositorioAdoControlUpdate().Update(new ControlUpdate() { ControlIdName = "CacheAccounts", Value = 0 });
            new RepositorioAdoControlUpdate().Update(new ControlUpdate() { ControlIdName = "CacheAccountsAliases", Value = 0 });
        }

        /// <summary>
        /// Deletes local users absent from the feed. Only users returned by RetrieveNotHaveBalances
        /// that have a PIN, a physical access record or a local password are candidates. Example:
        /// feed IDs {1,2}; local user 3 with a PIN is removed, local user 4 with none of the three
        /// is kept, and user 1 is kept in any case.
        /// </summary>
        private void RemoveUsers(Credentials usercredentials)
        {
            var userList = new List<Int32>(usercredentials.UsersCredentialses.Select(credentials => credentials.UserID));
            var usersInDb = new RepositorioAdoUser().RetrieveNotHaveBalances();

            // With no candidate users there is nothing to compare, so nothing is removed.
            if (usersInDb.Count <= 0)
                return;

            // This query is lazy: the per-user repository lookups run only while the foreach below
            // enumerates it, and each lookup creates a new repository.
            var partial = usersInDb.Where(user => !string.IsNullOrEmpty(user.Pin) || new RepositorioAdoUserPhysicalAccess().RetrieveByUser(user.UserID) != null || new RepositorioAdoUserLocalPass().Retrieve(user.UserID) != null);
            // userList is a List, so each Contains call is a linear scan over the feed IDs.
            var wwIDsToRemove = partial.Where(user => !userList.Contains(user.UserID));

            foreach (var user in wwIDsToRemove)
            {
                new RepositorioAdoUser().RemoveByUserId(user.UserID);
            }
        }       
    }
}
