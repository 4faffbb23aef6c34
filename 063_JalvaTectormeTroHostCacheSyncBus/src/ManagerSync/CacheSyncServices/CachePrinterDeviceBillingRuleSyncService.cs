/*
 * Synchronises printer device billing rules (cache 9). ExecuteSync fetches and parses the rules
 * and calls RemoveAll on the billing-rule repository. It then writes each rule with an
 * insert-or-update keyed on BillingRuleID, saves the state identifier and marks the execution
 * record finished. On cancellation or any other error the record is set to Canceled or Failed and
 * the exception is rethrown.
 */
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers;
using tormeTro.Host.CacheSyncManager.Contracts;
using System;
using System.Collections.Generic;
using System.Threading;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business.ManagerSync.CacheSyncServices
{
    public class CachePrinterDeviceBillingRuleSyncService : CacheSyncService
    {
        //Defina o id do cache conforme tabela CacheState.cs
        private const int CACHE_ID = 9;

        //Defina o nome do cache conforme tabela CacheState.cs
        private const string CACHE_NAME = "CachePrintersDevicesBillingRules";
        
        public CachePrinterDeviceBillingRuleSyncService()
        {
        }
        public override void ExecuteSync(CancellationToken token)
        {
            // Read before the try so that both catch blocks can set its final status; a null
            // record skips every status update.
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

                // GetData returns the payload and, through the out parameter, the identifier that
                // is later passed to SaveLastId.
                data = syncUpdateData.GetData(EnterpriseKey, CACHE_ID, out stateIdentifier);
                List<Cache.Business.PrinterDeviceBillingRule> objectList = (List<Cache.Business.PrinterDeviceBillingRule>)ParseFactory.CreateParse(CACHE_ID).Parse(data);

                // A cancel request honoured here stops the run before anything local is removed.
                CheckForCancelationRequested(token);

                logger.Info(String.Format("Iniciando remoção PrinterDeviceBillingRule"));

                RepositorioAdoPrinterDeviceBillingRule repositorioAdoPrinterDeviceBillingRule = new RepositorioAdoPrinterDeviceBillingRule();
                // The removal comes after parsing and the cancellation check, so a failed fetch or
                // parse leaves the existing rules untouched.
                repositorioAdoPrinterDeviceBillingRule.RemoveAll();

                logger.Info(String.Format("Atualizando informações de PrinterDeviceBillingRules"));

                foreach (Cache.Business.PrinterDeviceBillingRule item in objectList)
                {
                    // Each call creates its own repository instance; the insert-or-update choice
                    // is keyed on BillingRuleID.
                    if (new RepositorioAdoPrinterDeviceBillingRule().Retrieve(item.BillingRuleID) == null)
                        new RepositorioAdoPrinterDeviceBillingRule().Insert(item);
                    else
                        new RepositorioAdoPrinterDeviceBillingRule().Update(item);
                }

                // Reached only when every rule has been written, so a failure partway through
                // leaves the identifier unsaved.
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
