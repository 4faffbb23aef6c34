/*
 * Synchronises printer device consolidation (cache 19) and keeps the IsConsolidated flag on local
 * printer devices in step with it. After fetching and parsing, ExecuteSync removes all
 * consolidation rows and resets IsConsolidated to false on every stored device. Then, for each
 * incoming entry, it sets the flag on the matching device and upserts the consolidation row. Both
 * repositories are created in the constructor and reused across these steps. Status tracking and
 * rethrowing on cancel or error match the other sync services.
 */
using tormeTro.Host.CacheSyncManager.Contracts;
using System;
using System.Collections.Generic;
using System.Threading;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business.ManagerSync.CacheSyncServices
{
    public class CachePrinterDeviceConsolidationSyncService : CacheSyncService
    {
        //Defina o id do cache conforme tabela CacheState.cs
        private const int CACHE_ID = 19;

        //Defina o nome do cache conforme tabela CacheState.cs
        private const string CACHE_NAME = "CachePrintersDevicesConsolidation";

        private IRepositorioPrinterDeviceConsolidation _repositorioPrinterDeviceConsolidation;
        private IRepositorioPrinterDevice _repositorioPrinterDevice;

        public CachePrinterDeviceConsolidationSyncService()
        {
            _repositorioPrinterDeviceConsolidation = new RepositorioAdoPrinterDeviceConsolidation();
            _repositorioPrinterDevice = new RepositorioAdoPrinterDevice();
        }
        public override void ExecuteSync(CancellationToken token)
        {
            // Read before the try so that both catch blocks can record Canceled or Failed on it.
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
                string data = syncUpdateData.GetData(EnterpriseKey, CACHE_ID, out stateIdentifier);
                List<Cache.Business.PrinterDeviceConsolidation> objectList = (List<Cache.Business.PrinterDeviceConsolidation>)ParseFactory.CreateParse(CACHE_ID).Parse(data);

                CheckForCancelationRequested(token);

                logger.Info(String.Format("Iniciando remoção PrinterDeviceConsolidation"));
                // Runs only after the data has been fetched and parsed and the cancellation check
                // has passed.
                _repositorioPrinterDeviceConsolidation.RemoveAll();

                List<Cache.Business.PrinterDevice> printerDeviceList = _repositorioPrinterDevice.RetrieveAll();

                logger.Info(String.Format("Atualizando informações de IsConsolidated"));

                // Every device is reset first, so a device missing from the incoming list ends up
                // not consolidated. Example: stored devices A, B and C with entries for A and C
                // give A true, B false and C true.
                foreach (Cache.Business.PrinterDevice printerDevice in printerDeviceList)
                {
                    printerDevice.IsConsolidated = false;
                    _repositorioPrinterDevice.Update(printerDevice);
                }

                logger.Info(String.Format("Atualizando informações de PrinterDeviceConsolidation"));

                foreach (Cache.Business.PrinterDeviceConsolidation item in objectList)
                {
                    // PrinterDeviceConsolidatedID serves both as the device ID here and as the key
                    // of the consolidation row below.
                    Cache.Business.PrinterDevice printerDevice = _repositorioPrinterDevice.Retrieve(item.PrinterDeviceConsolidatedID);

                    // An entry with no matching local device still gets its consolidation row
                    // written; only the flag update is skipped.
                    if (printerDevice != null)
                    {
                        printerDevice.IsConsolidated = true;
                        _repositorioPrinterDevice.Update(printerDevice);
                    }                        

                    if (_repositorioPrinterDeviceConsolidation.Retrieve(item.PrinterDeviceConsolidatedID) == null)
                        _repositorioPrinterDeviceConsolidation.Insert(item);
                    else
                        _repositorioPrinterDeviceConsolidation.Update(item);
                }

                // Saved only after the reset and all entries have been written.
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
    }
}
