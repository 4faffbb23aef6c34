/*
 * Replaces the stored user aliases with the contents of the alias feed. The feed is parsed into
 * UserAlias items, the repository's Remove is called, and every item is then inserted. The
 * repository is created once in the constructor and reused for both steps. Status handling mirrors
 * the other sync services, and the last update id is saved only after all inserts finish.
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
    public class CacheUserAliasSyncService : CacheSyncService
    {
        /// <summary>
        /// This id selects the status record type, the feed and the parser, which must return a
        /// List of UserAlias for the cast below.
        /// </summary>
        private const int CACHE_ID = 18;
        private const string CACHE_NAME = "CacheAccountsAliases";
        private readonly IRepositorioUserAlias _repositorioUserAlias;

        #region Construtor

        public CacheUserAliasSyncService()
        {
            _repositorioUserAlias = new RepositorioAdoUserAlias();
        }

        #endregion

        #region Métodos de Suporte

        public override void ExecuteSync(CancellationToken token)
        {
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

                // A mismatched parser result throws InvalidCastException, and a null one fails in
                // the foreach. Either way the sync is recorded as Failed and Remove is never
                // reached.
                List<UserAlias> list = (List<UserAlias>)parse.Parse(data);

                CheckForCancelationRequested(token);

                logger.Info("Iniciando remoção de UserAlias");

                // Called after the parse and the cancellation check, so a bad feed or a cancel
                // before this point leaves the stored aliases in place. No cancellation check
                // follows, so once removal starts the inserts run to the end unless one throws.
                _repositorioUserAlias.Remove();

                logger.Info("Atualizando informações de UserAlias");

                // No existence check is made: each item, including a duplicate in the feed, goes
                // straight to Insert. An empty feed means nothing is inserted after Remove, and
                // the last id is still saved.
                foreach (UserAlias item in list)
                {
                    _repositorioUserAlias.Insert(item);
                }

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
