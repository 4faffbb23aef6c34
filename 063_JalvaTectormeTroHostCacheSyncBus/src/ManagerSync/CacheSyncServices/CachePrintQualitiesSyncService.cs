/*
 * Pulls the print-quality feed for this enterprise, parses it into PrintQualities items, and
 * writes each item to the local store, inserting new IDs and updating known ones. A status record
 * fetched by type is set to Processing, then to FinishedSuccessfully, Canceled or Failed, and any
 * exception is rethrown after its status is written. The feed's last update id is saved only after
 * every item has been written.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using tormeTro.Host.CacheSyncManager.Contracts;
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business.ManagerSync.CacheSyncServices
{
    public class CachePrintQualitiesSyncService : CacheSyncService
    {
        /// <summary>
        /// This one id drives three lookups: the status record type, the feed asked of GetData, and
        /// the parser from ParseFactory. All three must agree for the cast after parsing to hold.
        /// </summary>
        private const int CACHE_ID = 11;
        private const string CACHE_NAME = "CachePrintQualities";
        private readonly IRepositorioPrintQualities _repositorioPrintQualities;

        #region Construtor

        public CachePrintQualitiesSyncService()
        {
            _repositorioPrintQualities = new RepositorioAdoPrintQualities();
        }

        #endregion

        #region Métodos de Suporte

        public override void ExecuteSync(CancellationToken token)
        {
            // May be null. In that case no status is written at any stage, but the sync still runs
            // and exceptions still propagate.
            CacheSyncExecutionInfo cacheSyncExecutionInfoAtual = cacheSyncExecutionInfoService.RetrieveLastStatusByType((CacheSyncType)CACHE_ID);

            try
            {
                if (cacheSyncExecutionInfoAtual != null)
                {
                    logger.Info("Atualizando status de sincronia no banco de dados.");

                    cacheSyncExecutionInfoAtual.UpdateStatus(CacheSyncStatus.Processing);
                    cacheSyncExecutionInfoService.UpdateSyncExecutionInfo(cacheSyncExecutionInfoAtual);
                }

                CheckForCancelationRequested(token);

                SyncUpdateData cacheData = new SyncUpdateData();
                var lastUpdateId = String.Empty;
                var data = cacheData.GetData(EnterpriseKey, CACHE_ID, out lastUpdateId);

                var parse = ParseFactory.CreateParse(CACHE_ID);

                // If the parser returns null, the cast gives null and the foreach throws
                // NullReferenceException. A different list type throws InvalidCastException. Both
                // end as Failed.
                List<PrintQualities> list = (List<PrintQualities>)parse.Parse(data);

                CheckForCancelationRequested(token);

                logger.Info("Atualizando informações de PrintQualities");

                foreach (PrintQualities item in list)
                {
                    // This is an upsert keyed by PrintQualityID. For example, incoming IDs 4 and 9
                    // with only 4 stored updates 4 and inserts 9. Stored rows absent from the feed
                    // are left untouched.
                    if (_repositorioPrintQualities.Retrieve(item.PrintQualityID) == null)
                        _repositorioPrintQualities.Insert(item);
                    else
                        _repositorioPrintQualities.Update(item);
                }

                // Reached only after every item is written, so an exception at any earlier step
                // leaves the id saved under CACHE_NAME as it was.
                SaveLastId(lastUpdateId, CACHE_NAME);

                if (cacheSyncExecutionInfoAtual != null)
                {
                    logger.Info("Atualizando status de sincronia no banco de dados.");

                    cacheSyncExecutionInfoAtual.UpdateStatus(CacheSyncStatus.FinishedSuccessfully);
                    cacheSyncExecutionInfoService.UpdateSyncExecutionInfo(cacheSyncExecutionInfoAtual);
                }
            }
            catch (OperationCanceledException cedx)
            {
                // Cancellation is caught ahead of the general handler so it is recorded as
                // Canceled rather than Failed. C# also rejects a more specific catch placed after
                // catch (Exception).
                if (cacheSyncExecutionInfoAtual != null)
                {
                    cacheSyncExecutionInfoAtual.UpdateStatus(CacheSyncStatus.Canceled, cedx);
                    cacheSyncExecutionInfoService.UpdateSyncExecutionInfo(cacheSyncExecutionInfoAtual);
                }

                logger.DebugFormat("Sincronia cancelada: {0}", cedx.ToString());
                throw;
            }
            catch (Exception ex)
            {
                if (cacheSyncExecutionInfoAtual != null)
                {
                    cacheSyncExecutionInfoAtual.UpdateStatus(CacheSyncStatus.Failed, ex);
                    cacheSyncExecutionInfoService.UpdateSyncExecutionInfo(cacheSyncExecutionInfoAtual);
                }

                logger.DebugFormat("Erro na sincronia {0}", ex.ToString());
                throw;
            }
        }

        #endregion
    }
}
