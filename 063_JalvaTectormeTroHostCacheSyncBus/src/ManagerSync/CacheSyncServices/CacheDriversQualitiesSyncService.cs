/*
 * Refreshes the local driver-quality cache from a payload fetched for this enterprise. After the
 * payload is parsed into DriversQualities objects, the repository's parameterless Remove() runs.
 * Each item is then inserted when no row with its DriverID is found and updated otherwise. The
 * status record, when present, is moved to Processing before the work and to FinishedSuccessfully,
 * Canceled or Failed after it, and every exception is rethrown.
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
    public class CacheDriversQualitiesSyncService : CacheSyncService
    {
        /// <summary>
        /// Selects the status type, the payload and the parser; it must match the id the parser
        /// factory maps to DriversQualities, or the cast below throws.
        /// </summary>
        private const int CACHE_ID = 20;
        private const string CACHE_NAME = "CacheDriversQualities";
        private IRepositorioDriversQualities _repositorioDriversQualities;

        public CacheDriversQualitiesSyncService() : base()
        {
            _repositorioDriversQualities = new RepositorioAdoDriversQualities();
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
                // lastIdentity comes back with the payload and is saved only at the end, after all
                // writes.
                string syncData = syncUpdateData.GetData(this.EnterpriseKey, CACHE_ID, out lastIdentity);

                List<DriversQualities> driversQualities = (List<DriversQualities>)ParseFactory.CreateParse(CACHE_ID).Parse(syncData);

                logger.Info("Realizando limpeza de DriversQualities no banco");
                // Runs after parsing, so a payload that fails to parse leaves the stored rows as
                // they were; there is no cancellation check between parsing and this call.
                _repositorioDriversQualities.Remove();

                logger.Info("Atualizando informações de DriversQualities");
                foreach (var driversQuality in driversQualities)
                {
                    // One Retrieve per item decides insert or update by DriverID; existing rows
                    // are always rewritten, whether or not they changed.
                    if (_repositorioDriversQualities.Retrieve(driversQuality.DriverID) == null)
                    {
                        _repositorioDriversQualities.Insert(driversQuality);
                    }
                    else
                    {
                        _repositorioDriversQualities.Update(driversQuality);
                    }
                }

                // Skipped when any write throws, so lastIdentity is kept only for fully applied
                // payloads.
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
                if (syncExecutionInfo != null)
                {
                    syncExecutionInfo.UpdateStatus(CacheSyncStatus.Failed, e);
                    cacheSyncExecutionInfoService.UpdateSyncExecutionInfo(syncExecutionInfo);
                }
                logger.DebugFormat("Erro na sincronia DrivesQualites : {0}", e.ToString());
                throw;
            }
        }
    }
}
