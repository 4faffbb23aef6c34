/*
 * Brings the local domain-group cache in line with a payload fetched for this enterprise. The
 * payload is parsed into DomainGroup objects. Groups not yet stored are inserted, and stored
 * groups whose name or domain id changed are updated. On a SQL Compact provider, new groups are
 * gathered and written by one InsertAll after the loop. The run's status record, when present,
 * goes to Processing and then to FinishedSuccessfully, Canceled or Failed, and errors are rethrown
 * after being recorded.
 */
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers;
using tormeTro.Host.CacheSyncManager.Contracts;
using System;
using System.Collections.Generic;
using System.Threading;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business.ManagerSync.CacheSyncServices
{
    public class CacheDomainGroupSyncService : CacheSyncService
    {
        /// <summary>
        /// Used three ways: cast to CacheSyncType to find the status record, passed to GetData to
        /// pick the payload, and passed to ParseFactory to pick the parser.
        /// </summary>
        private const int CACHE_ID = 4;
        private const string CACHE_NAME = "CacheAccountsGroups";
        private IRepositorioDomainGroup _repositorioDomainGroup;

        public CacheDomainGroupSyncService() : base()
        {
            _repositorioDomainGroup = new RepositorioAdoDomainGroup();
        }

        public override void ExecuteSync(CancellationToken token)
        {
            // Read before the try so both catch blocks can update it; when it is null, every
            // status write is skipped.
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
                string syncData = syncUpdateData.GetData(this.EnterpriseKey, CACHE_ID, out lastIdentity);

                List<DomainGroup> domainGroups = (List<DomainGroup>)ParseFactory.CreateParse(CACHE_ID).Parse(syncData);
                List<DomainGroup> domainGroupsForMassImport = new List<DomainGroup>();
                // Read once, so every group in this payload takes the same insert path.
                bool isCompact = GetIsCompact();
                CheckForCancelationRequested(token);

                logger.Info("Atualizando informações de domínios");
                foreach (var domainGroup in domainGroups)
                {
                    DomainGroup retrieveDomainGroup = _repositorioDomainGroup.Retrieve(domainGroup.DomainGroupID);

                    if (retrieveDomainGroup == null)
                    {
                        if (isCompact)
                        {
                            domainGroupsForMassImport.Add(domainGroup);
                        }
                        else
                        {
                            _repositorioDomainGroup.Insert(domainGroup);
                        }
                    }
                    else if (domainGroup.Name != retrieveDomainGroup.Name || (domainGroup.Domain.DomainID != retrieveDomainGroup.Domain.DomainID))
                    {
                        _repositorioDomainGroup.Update(domainGroup);
                    }
                }

                // If groups 2 and 3 are new, compact mode inserts both here in one call, after the
                // loop's updates; the count check skips an empty InsertAll.
                if (isCompact && domainGroupsForMassImport.Count > 0)
                {
                    _repositorioDomainGroup.InsertAll(domainGroupsForMassImport);
                }

                // Reached only after every write succeeds, so a failing insert or update leaves
                // lastIdentity unsaved.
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
                // Caught before the general handler so a cancellation is recorded as Canceled, not
                // Failed.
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
                logger.DebugFormat("Erro na sincronia de contas: {0} {1}", e.Message, e.StackTrace);
                throw;
            }
        }

        private bool GetIsCompact()
        {
            return Settings.DataProviderType == DataProviderType.MicrosoftSQLCompactEdition;
        }
    }
}
