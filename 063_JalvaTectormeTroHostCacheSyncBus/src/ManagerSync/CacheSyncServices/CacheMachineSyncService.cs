/*
 * Applies a payload of machines fetched for this enterprise to the local cache. The payload is
 * parsed into Machine objects, and each is inserted when no row with its MachineID exists and
 * updated otherwise. No rows are removed, so machines missing from the payload stay stored. The
 * status record, when present, tracks the run as Processing and then FinishedSuccessfully,
 * Canceled or Failed, with each exception rethrown after recording.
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
    public class CacheMachineSyncService : CacheSyncService
    {
        /// <summary>
        /// Also the status type and the parser id; the parser for 7 has to return a
        /// List&lt;Machine&gt;, or the cast below throws.
        /// </summary>
        private const int CACHE_ID = 7;
        private const string CACHE_NAME = "CacheMachines";
        private IRepositorioMachine _repositorioMachine;

        public CacheMachineSyncService() : base()
        {
            _repositorioMachine = new RepositorioAdoMachine();
        }

        public override void ExecuteSync(CancellationToken token)
        {
            // Fetched outside the try so the catch blocks can reach it; a null record means the
            // run proceeds with no status tracking.
            CacheSyncExecutionInfo syncExecutionInfo = cacheSyncExecutionInfoService.RetrieveLastStatusByType((CacheSyncType)CACHE_ID);

            try
            {
                if (syncExecutionInfo != null)
                {
                    logger.Info("Atualizando status de sincronia no banco de dados.");
                    syncExecutionInfo.UpdateStatus(CacheSyncStatus.Processing);
                    cacheSyncExecutionInfoService.UpdateSyncExecutionInfo(syncExecutionInfo);
                }

                // The only cancellation check in this method; the token is not checked again
                // during the fetch, parse or writes.
                CheckForCancelationRequested(token);
                SyncUpdateData syncUpdateData = new SyncUpdateData();
                string lastIdentity = string.Empty;
                string syncData = syncUpdateData.GetData(this.EnterpriseKey, CACHE_ID, out lastIdentity);

                List<Machine> machines = (List<Machine>)ParseFactory.CreateParse(CACHE_ID).Parse(syncData);

                logger.Info("Atualizando informações de Machines!");
                // An empty list still saves lastIdentity and marks the run FinishedSuccessfully.
                foreach (var machne in machines)
                {
                    if (_repositorioMachine.Retrieve(machne.MachineID) == null)
                    {
                        _repositorioMachine.Insert(machne);
                    }
                    else
                    {
                        // Every stored machine in the payload is rewritten, with no comparison
                        // against the stored values.
                        _repositorioMachine.Update(machne);
                    }
                }

                // Only reached once every machine is written.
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
                // Canceled is recorded here before the general catch could mark it Failed; the
                // exception is then rethrown.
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
                logger.DebugFormat("Erro na sincronia de Machines : {0}", e.ToString());
                throw;
            }
        }
    }
}
