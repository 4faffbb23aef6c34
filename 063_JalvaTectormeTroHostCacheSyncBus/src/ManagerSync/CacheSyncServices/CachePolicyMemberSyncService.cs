/*
 * Rebuilds the local policy-member cache from a payload fetched for this enterprise. The payload
 * is parsed into PolicyMember objects and the repository's parameterless Remove() runs. Each
 * member is then inserted or updated, depending on whether its PolicyMemberID is found. The class
 * has no access modifier, so it is internal to its assembly. Status is tracked on the run's record
 * when one exists, and both cancellation and failure are recorded before the exception is
 * rethrown.
 */
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers;
using tormeTro.Host.CacheSyncManager.Contracts;
using System.Collections.Generic;
using System.Threading;
using System;
using JalvaTec.tormeTro.Host.Cache.Business;


namespace JalvaTec.tormeTro.Host.Cache.Sync.Business.ManagerSync.CacheSyncServices
{
    class CachePolicyMemberSyncService : CacheSyncService
    {
        /// <summary>
        /// Cast to CacheSyncType for the status lookup and passed as the payload and parser id.
        /// </summary>
        private const int CACHE_ID = 14;
        private const string CACHE_NAME = "CachePoliciesMembers";
        private IRepositorioPolicyMember _repositorioPolicyMember;

        public CachePolicyMemberSyncService() : base()
        {
            _repositorioPolicyMember = new RepositorioAdoPolicyMember();
        }

        public override void ExecuteSync(CancellationToken token)
        {
            // Kept outside the try so the handlers can mark it; null skips all status updates.
            CacheSyncExecutionInfo syncExecutionInfo = cacheSyncExecutionInfoService.RetrieveLastStatusByType((CacheSyncType)CACHE_ID);

            try
            {
                if (syncExecutionInfo != null)
                {
                    logger.Info("Atualizando status de sincronia no banco de dados.");
                    syncExecutionInfo.UpdateStatus(CacheSyncStatus.Processing);
                    cacheSyncExecutionInfoService.UpdateSyncExecutionInfo(syncExecutionInfo);
                }

                // The only token check in this method; Remove() and the loop run without further
                // cancellation checks.
                CheckForCancelationRequested(token);
                SyncUpdateData syncUpdateData = new SyncUpdateData();
                string lastIdentity = string.Empty;
                string syncData = syncUpdateData.GetData(this.EnterpriseKey, CACHE_ID, out lastIdentity);

                // The cast needs the parser for 14 to return a List<PolicyMember>; anything else
                // throws before Remove() and is recorded as Failed.
                List<PolicyMember> policyMembers = (List<PolicyMember>)ParseFactory.CreateParse(CACHE_ID).Parse(syncData);
                logger.Info("Iniciando Remoção de PolicyMember");
                // An empty payload leaves the table empty after this call, while the run is still
                // marked FinishedSuccessfully.
                _repositorioPolicyMember.Remove();

                logger.Info("Atualizando informações de PolicyMember");
                foreach (var policyMember in policyMembers)
                {
                    // Existing members are rewritten unconditionally, with no field comparison
                    // like the one the domain-group sync makes.
                    if (_repositorioPolicyMember.Retrieve(policyMember.PolicyMemberID) == null)
                    {
                        _repositorioPolicyMember.Insert(policyMember);
                    }
                    else
                    {
                        _repositorioPolicyMember.Update(policyMember);
                    }
                }

                // Saved only after the loop finishes without error.
                SaveLastId(lastIdentity, CACHE_NAME);

                if (syncExecutionInfo != null)
                {
                    logger.Info("Atualizando status de sincronia no banco de dados.");
                    syncExecutionInfo.UpdateStatus(CacheSyncStatus.FinishedSuccessfully);
                    cacheSyncExecutionInfoService.UpdateSyncExecutionInfo(syncExecutionInfo);
                }
            }
            catch (OperationCanceledException e)
            {
                if (syncExecutionInfo != null)
                {
                    syncExecutionInfo.UpdateStatus(CacheSyncStatus.Canceled, e);
                    cacheSyncExecutionInfoService.UpdateSyncExecutionInfo(syncExecutionInfo);
                }
                logger.DebugFormat("Sincronia cancelada: {0}", e.ToString());
                throw;
            }
            catch (Exception e)
            {
                // The exception is attached to the Failed status and then rethrown to the caller.
                if (syncExecutionInfo != null)
                {
                    syncExecutionInfo.UpdateStatus(CacheSyncStatus.Failed, e);
                    cacheSyncExecutionInfoService.UpdateSyncExecutionInfo(syncExecutionInfo);
                }
                logger.DebugFormat("Erro na sincronia {0}", e.ToString());
                throw;
            }
        }
    }
}
