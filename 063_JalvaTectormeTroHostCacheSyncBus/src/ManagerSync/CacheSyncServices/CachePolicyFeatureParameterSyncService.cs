/*
 * Replaces the local policy feature parameters with a payload fetched for this enterprise. The
 * payload is parsed and the repository's parameterless Remove() is called. Each parsed item is
 * then inserted when its PolicyFeatureParameterID is not found and updated otherwise. Cancellation
 * is checked before the fetch and again between parsing and Remove(). The status record, when
 * present, moves from Processing to FinishedSuccessfully, Canceled or Failed, and exceptions are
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
    public class CachePolicyFeatureParameterSyncService : CacheSyncService
    {
        /// <summary>
        /// Selects the status type, the payload and the parser together; the parser for 13 has to
        /// yield a List&lt;PolicyFeatureParameter&gt;.
        /// </summary>
        private const int CACHE_ID = 13;
        private const string CACHE_NAME = "CachePoliciesFeaturesParameters";
        private IRepositorioPolicyFeatureParameter _repositorioPolicyFeatureParameter;

        public CachePolicyFeatureParameterSyncService() : base()
        {
            _repositorioPolicyFeatureParameter = new RepositorioAdoPolicyFeatureParameter();
        }

        public override void ExecuteSync(CancellationToken token)
        {
            CacheSyncExecutionInfo syncExecutionInfo = cacheSyncExecutionInfoService.RetrieveLastStatusByType((CacheSyncType)CACHE_ID);

            try
            {
                if (syncExecutionInfo != null)
                {
                    logger.Info("Atualizando status de sincronia no banco de dados.");
                    syncExecutionInfo.UpdateStatus(CacheSyncStatus.Processing);
                    cacheSyncExecutionInfoService.UpdateSyncExecutionInfo(syncExecutionInfo);
                }

                CheckForCancelationRequested(token);
                SyncUpdateData syncUpdateData = new SyncUpdateData();
                string lastIdentity = string.Empty;
                // The out lastIdentity belongs to this payload and is kept until the end.
                string syncData = syncUpdateData.GetData(this.EnterpriseKey, CACHE_ID, out lastIdentity);

                List<PolicyFeatureParameter> featureParameters = (List<PolicyFeatureParameter>)ParseFactory.CreateParse(CACHE_ID).Parse(syncData);
                // Placed after parsing and before Remove(), so a cancel seen here stops the run
                // while the stored rows are still untouched.
                CheckForCancelationRequested(token);
                logger.Info("Realizando remoção de PolicyFeatureParamete");
                // A parse error throws before this line, so a bad payload never reaches the table.
                _repositorioPolicyFeatureParameter.Remove();

                logger.Info("Atualizando informações de PolicyFeatureParamete");
                foreach (var featureParameter in featureParameters)
                {
                    // The lookup by PolicyFeatureParameterID picks Insert or Update; found rows
                    // are rewritten without comparing values.
                    if (_repositorioPolicyFeatureParameter.Retrieve(featureParameter.PolicyFeatureParameterID) == null)
                    {
                        _repositorioPolicyFeatureParameter.Insert(featureParameter);
                    }
                    else
                    {
                        _repositorioPolicyFeatureParameter.Update(featureParameter);
                    }
                }

                // Skipped when any insert or update throws, so lastIdentity is saved only for a
                // fully applied payload.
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
                // Canceled is recorded ahead of Failed because this handler precedes the general
                // one.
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
