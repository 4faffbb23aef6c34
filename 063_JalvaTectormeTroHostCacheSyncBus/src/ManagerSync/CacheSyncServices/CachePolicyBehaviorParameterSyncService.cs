/*
 * Upserts policy behavior parameters from a payload fetched for this enterprise into the local
 * cache. Parsed items are matched by PolicyBehaviorParameterID: unknown ids are inserted and known
 * ones are updated. Stored rows not in the payload are left alone, since nothing is removed. The
 * identity returned with the payload is saved only after all writes. The status record, when
 * present, ends as FinishedSuccessfully, Canceled or Failed, with every exception rethrown.
 */
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers;
using tormeTro.Host.CacheSyncManager.Contracts;
using System;
using System.Collections.Generic;
using System.Threading;


namespace JalvaTec.tormeTro.Host.Cache.Sync.Business.ManagerSync.CacheSyncServices
{
    public class CachePolicyBehaviorParameterSyncService : CacheSyncService
    {
        /// <summary>
        /// Shared id for the status type, the data request and the parser choice.
        /// </summary>
        private const int CACHE_ID = 16;
        private const string CACHE_NAME = "CachePoliciesBehaviorsParameters";
        /// <summary>
        /// Created by the constructor and used only for the per-item lookups and writes.
        /// </summary>
        private IRepositorioPolicyBehaviorParameter _reopositorioPolicyBehaviorParameter;

        public CachePolicyBehaviorParameterSyncService() : base()
        {
            _reopositorioPolicyBehaviorParameter = new RepositorioAdoPolicyBehaviorParameter();
        }

        public override void ExecuteSync(CancellationToken token)
        {
            // May be null; each status write below is guarded, so the sync still runs without a
            // record.
            CacheSyncExecutionInfo syncExecutionInfo = cacheSyncExecutionInfoService.RetrieveLastStatusByType((CacheSyncType)CACHE_ID);

            try
            {
                if (syncExecutionInfo != null)
                {
                    logger.Info("Atualizando status de sincronia no banco de dados.");
                    syncExecutionInfo.UpdateStatus(CacheSyncStatus.Processing);
                    cacheSyncExecutionInfoService.UpdateSyncExecutionInfo(syncExecutionInfo);
                }

                // Checked once, before the fetch; the loop below does not check the token.
                CheckForCancelationRequested(token);
                SyncUpdateData syncUpdateData = new SyncUpdateData();
                string lastIdentity = string.Empty;
                string syncData = syncUpdateData.GetData(this.EnterpriseKey, CACHE_ID, out lastIdentity);

                // The cast assumes the parser for this id returns a List<PolicyBehaviorParameter>;
                // any other type throws and is recorded as Failed.
                List<PolicyBehaviorParameter> behaviorParameters = (List<PolicyBehaviorParameter>)ParseFactory.CreateParse(CACHE_ID).Parse(syncData);

                logger.Info("Atualizando informações de BehaviorParameter ");
                foreach (var behaviorParameter in behaviorParameters)
                {
                    // Each item costs a Retrieve plus an Insert or Update; for example, 50 items
                    // mean 50 lookups and 50 writes.
                    if (_reopositorioPolicyBehaviorParameter.Retrieve(behaviorParameter.PolicyBehaviorParameterID) == null)
                    {
                        _reopositorioPolicyBehaviorParameter.Insert(behaviorParameter);
                    }
                    else
                    {
                        _reopositorioPolicyBehaviorParameter.Update(behaviorParameter);
                    }
                }

                // Not reached if any write throws, so the last id is saved only after a complete
                // pass.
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
                // Any non-cancel error is recorded as Failed with its exception and rethrown.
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
