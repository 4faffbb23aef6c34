/*
 * Synchronises print applications (cache 10) and rebuilds their property rows from the incoming
 * data. After fetching and parsing, ExecuteSync calls Remove once on the properties repository. It
 * then upserts each application by PrintApplicationID and re-inserts that application's properties
 * through UpdadePrintApplicationProperties. Status tracking, the cancellation checks and saving of
 * the state identifier follow the same pattern as the other cache sync services.
 */
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers;
using tormeTro.Host.CacheSyncManager.Contracts;
using System;
using System.Collections.Generic;
using System.Threading;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business.ManagerSync.CacheSyncServices
{
    public class CachePrintApplicationSyncService : CacheSyncService
    {
        //Defina o id do cache conforme tabela CacheState.cs
        private const int CACHE_ID = 10;

        //Defina o nome do cache conforme tabela CacheState.cs
        private const string CACHE_NAME = "CachePrintApplications";
        
        public CachePrintApplicationSyncService()
        {
        }
        public override void ExecuteSync(CancellationToken token)
        {
            // Read before the try so that both catch blocks can set its final status.
            CacheSyncExecutionInfo executionInfo = cacheSyncExecutionInfoService.RetrieveLastStatusByType((CacheSyncType)CACHE_ID);

            //Inicio Sincronia
            try
            {
                if (executionInfo != null)
                {
                    base.logger.Info("Atualizando status de sincronia no banco de dados.");
                    executionInfo.UpdateStatus(CacheSyncStatus.Processing);
                    cacheSyncExecutionInfoService.UpdateSyncExecutionInfo(executionInfo);
                }

                CheckForCancelationRequested(token);

                SyncUpdateData syncUpdateData = new SyncUpdateData();

                string stateIdentifier = string.Empty;
                string data = string.Empty;

                data = syncUpdateData.GetData(EnterpriseKey, CACHE_ID, out stateIdentifier);
                List<Cache.Business.PrintApplication> objectList = (List<Cache.Business.PrintApplication>)ParseFactory.CreateParse(CACHE_ID).Parse(data);

                CheckForCancelationRequested(token);

                logger.Info(String.Format("Iniciando remoção PrintApplicationProperties"));
                RepositorioAdoPrintApplicationProperties repositorioAdoPrintApplicationProperties = new RepositorioAdoPrintApplicationProperties();
                // Remove is called with no arguments, once, before the loop; afterwards both
                // branches insert properties again rather than updating them.
                repositorioAdoPrintApplicationProperties.Remove();

                logger.Info(String.Format("Atualizando informações de PrintApplicationProperties"));
                foreach (Cache.Business.PrintApplication item in objectList)
                {
                    // A new repository instance is created for each item, so nothing is shared
                    // between iterations.
                    RepositorioAdoPrintApplication repo = new RepositorioAdoPrintApplication();
                    if (repo.Retrieve(item.PrintApplicationID) == null)
                    {
                        repo.Insert(item);
                        // In both branches the properties are written only after the application
                        // row.
                        UpdadePrintApplicationProperties(item);
                    }
                    else
                    {
                        repo.Update(item);
                        UpdadePrintApplicationProperties(item);
                    }
                }

                // Reached only when every application and its properties have been written.
                SaveLastId(stateIdentifier, CACHE_NAME);

                if (executionInfo != null)
                {
                    base.logger.Info("Atualizando status de sincronia no banco de dados.");
                    executionInfo.UpdateStatus(CacheSyncStatus.FinishedSuccessfully);
                    cacheSyncExecutionInfoService.UpdateSyncExecutionInfo(executionInfo);
                }
            }
            catch (OperationCanceledException ex)
            {
                if (executionInfo != null)
                {
                    executionInfo.UpdateStatus(CacheSyncStatus.Canceled, ex);
                    cacheSyncExecutionInfoService.UpdateSyncExecutionInfo(executionInfo);
                }

                logger.DebugFormat("Sincronia cancelada: {0}", ex.ToString());
                throw;
            }
            catch (Exception ex)
            {
                if (executionInfo != null)
                {
                    executionInfo.UpdateStatus(CacheSyncStatus.Failed, ex);
                    cacheSyncExecutionInfoService.UpdateSyncExecutionInfo(executionInfo);
                }

                logger.DebugFormat("Erro na sincronia {0}", ex.ToString());
                throw;
            }
        }

        private static void UpdadePrintApplicationProperties(Cache.Business.PrintApplication printApplication)
        {
            // A null Properties collection would throw here and mark the whole run as Failed.
            foreach (Cache.Business.PrintApplicationProperties printApplicationProperties in printApplication.Properties)
            {
                // A fresh repository is made for each property, and each property is only ever
                // inserted; this matches the Remove call made at the start of ExecuteSync.
                RepositorioAdoPrintApplicationProperties repositorioAdoPrintApplicationProperties = new RepositorioAdoPrintApplicationProperties();

                repositorioAdoPrintApplicationProperties.Insert(printApplicationProperties);

            }
        }
    }
}
