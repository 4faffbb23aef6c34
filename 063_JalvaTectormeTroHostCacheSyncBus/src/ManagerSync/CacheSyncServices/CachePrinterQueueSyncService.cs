/*
 * Pulls the printer-queue feed, parses it into PrinterQueue items, and runs the machine sync. It
 * then inserts or updates each queue by PrinterQueueID and saves the last update id. When a status
 * record for this type exists, it is set to Processing and ends as FinishedSuccessfully, Canceled
 * or Failed, with exceptions rethrown after the status is written.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using tormeTro.Host.CacheSyncManager.Contracts;
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business.ManagerSync.CacheSyncServices
{
    public class CachePrinterQueueSyncService : CacheSyncService
    {
        /// <summary>
        /// This id picks the status record type, the feed and the parser, so it must match a parser
        /// that returns a List of PrinterQueue.
        /// </summary>
        private const Int32 CACHE_ID = 6;
        private const string CACHE_NAME = "CachePrintersQueues";

        #region Construtor

        public CachePrinterQueueSyncService()
        {
        }

        #endregion

        #region Métodos de Suporte

        public override void ExecuteSync(CancellationToken token)
        {
            // May be null. In that case no status is written, but the sync proceeds and errors
            // still propagate.
            CacheSyncExecutionInfo cacheSyncExecutionInfoAtual = cacheSyncExecutionInfoService.RetrieveLastStatusByType((CacheSyncType)CACHE_ID);

            try
            {
                if(cacheSyncExecutionInfoAtual != null)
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

                // A null result makes the foreach throw NullReferenceException, and a different
                // type throws InvalidCastException. Both are recorded as Failed.
                List<PrinterQueue> list = (List<PrinterQueue>) parse.Parse(data);

                CheckForCancelationRequested(token);

                logger.Info("Atualizando informações de Machines!");

                // Runs after parsing and the cancellation check but before any queue is written,
                // so machines are refreshed first. If it throws, no queue is written and this sync
                // is recorded as Failed or Canceled.
                new CacheMachineSyncService().ExecuteSync(token);

                logger.Info("Atualizando informações de PrinterQueue");

                foreach (PrinterQueue item in list)
                {
                    // A new repository is created for each item. The upsert by PrinterQueueID
                    // leaves stored queues that are missing from the feed unchanged.
                    var repositorio = new RepositorioAdoPrinterQueue();

                    if (repositorio.Retrieve(item.PrinterQueueID) == null)
                        repositorio.Insert(item);
                    else
                        repositorio.Update(item);
                }

                // Reached only when every queue was written, so a failure leaves the id stored
                // under CACHE_NAME as it was.
                SaveLastId(lastUpdateId, CACHE_NAME);
                if(cacheSyncExecutionInfoAtual != null)
                {
                    logger.Info("Atualizando status de sincronia no banco de dados.");

                    cacheSyncExecutionInfoAtual.UpdateStatus(CacheSyncStatus.FinishedSuccessfully);
                    cacheSyncExecutionInfoService.UpdateSyncExecutionInfo(cacheSyncExecutionInfoAtual);
                }
            }
            catch(OperationCanceledException cedx)
            {
                if(cacheSyncExecutionInfoAtual != null)
                {
                    cacheSyncExecutionInfoAtual.UpdateStatus(CacheSyncStatus.Canceled, cedx);
                    cacheSyncExecutionInfoService.UpdateSyncExecutionInfo(cacheSyncExecutionInfoAtual);
                }

                logger.DebugFormat("Sincronia cancelada: {0}", cedx.ToString());
                throw;
            }
            catch(Exception ex)
            {
                if(cacheSyncExecutionInfoAtual != null)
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
