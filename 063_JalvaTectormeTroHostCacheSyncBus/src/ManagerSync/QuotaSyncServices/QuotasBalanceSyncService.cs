/*
 * Pulls quota balances from the remote quota service and saves them locally, recording progress in
 * the CacheQuotabalance status record. The path depends on the stored quota info. For Printers
 * quotas it only calls GetBalances and saves nothing. Otherwise it parses a streamed JSON response
 * into Balances and hands them to QuotaBalanceHelper. The class also offers a parameterless
 * ExecuteSync and RemoveAll, which clears the local debit and balance tables directly.
 */
using System;
using System.Threading;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers.Entities;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers.JsonParsers;
using JalvaTec.tormeTro.Host.Cache.Sync.DC;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;
using tormeTro.Host.CacheSyncManager.Contracts;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business.ManagerSync.QuotaSyncServices
{
    public class QuotasBalanceSyncService : CacheSyncService, IQuotasBalanceSyncService
    {
        #region Quota Balance Sync

        public override void ExecuteSync(CancellationToken token)
        {
            // Read before the try so that both catch handlers can record Canceled or Failed on the
            // same record; a null record skips every status write.
            var cacheSyncExecutionInfo = cacheSyncExecutionInfoService.RetrieveLastStatusByType(CacheSyncType.CacheQuotabalance);

            try
            {
                logger.InfoFormat("GetBalances Inicio");

                if (cacheSyncExecutionInfo != null)
                {
                    logger.Info("Atualizando status de sincronia no banco de dados.");
                    cacheSyncExecutionInfo.UpdateStatus(CacheSyncStatus.Processing);
                    cacheSyncExecutionInfoService.UpdateSyncExecutionInfo(cacheSyncExecutionInfo);
                }

                var repositorioQuotaInfo = new RepositorioAdoQuotaInfo();
                // Needs quota info to already be stored; if none exists this throws and the run is
                // recorded as Failed.
                var quotaInfo = repositorioQuotaInfo.Retrieve();

                if (quotaInfo.QuotaObjectType == Cache.Business.QuotaObjectTypes.Printers)

                {
                    // For Printers (360) quotas the call uses an empty key and its result is ignored.
                    new SyncQuotas().GetBalances("");
                }
                else
                {

                    logger.InfoFormat("GetBalances {0}", EnterpriseKey);

                    var dataAttachment = new SyncQuotas().GetBalances(EnterpriseKey);
                    // Cancellation is checked only on this path, after GetBalances returns; the
                    // Printers branch never checks the token.
                    CheckForCancelationRequested(token);
                    // A response that is not a stream is logged and treated as nothing to sync.
                    // The status becomes FinishedSuccessfully, and the method returns before the
                    // shared status write below.
                    if (!(dataAttachment is System.IO.Stream))
                    {
                        logger.InfoFormat("Retornou String: {0} ", dataAttachment.ToString());

                        if (cacheSyncExecutionInfo != null)
                        {
                            cacheSyncExecutionInfo.UpdateStatus(CacheSyncStatus.FinishedSuccessfully);
                            cacheSyncExecutionInfoService.UpdateSyncExecutionInfo(cacheSyncExecutionInfo);
                        }
                        return;
                    }

                    var dataAttachmentParser = new DataAttachmentParser();
                    // The stream is read into a JSON string and parsed into Balances; a parse or
                    // cast failure goes to the Failed handler.
                    var data = (string)dataAttachmentParser.Parse((System.IO.Stream)dataAttachment);
                    var balancesParser = new BalancesJsonParser();
                    var balances = (Balances)balancesParser.Parse(data);

                    // Saving is handed to the static helper, so this class keeps no balance
                    // repository of its own for this step.
                    QuotaBalanceHelper.SalveQuotasBalances(balances);
                }

                // Reached by both branches after success; the non-stream case has already
                // returned.
                if (cacheSyncExecutionInfo != null)
                {
                    logger.Info("Atualizando status de sincronia no banco de dados.");
                    cacheSyncExecutionInfo.UpdateStatus(CacheSyncStatus.FinishedSuccessfully);
                    cacheSyncExecutionInfoService.UpdateSyncExecutionInfo(cacheSyncExecutionInfo);
                }


            }
            catch (OperationCanceledException ex)
            {
                // Recorded as Canceled with the exception, then rethrown so the caller also sees
                // the cancellation.
                if (cacheSyncExecutionInfo != null)
                {
                    cacheSyncExecutionInfo.UpdateStatus(CacheSyncStatus.Canceled, ex);
                    cacheSyncExecutionInfoService.UpdateSyncExecutionInfo(cacheSyncExecutionInfo);
                }

                logger.DebugFormat("Sincronia cancelada: {0}", ex.ToString());
                throw;
            }
            catch (Exception ex)
            {
                // Covers everything else, including a missing quota info row and a failing status
                // write. The run is recorded as Failed and the exception is rethrown.
                if (cacheSyncExecutionInfo != null)
                {
                    cacheSyncExecutionInfo.UpdateStatus(CacheSyncStatus.Failed, ex);
                    cacheSyncExecutionInfoService.UpdateSyncExecutionInfo(cacheSyncExecutionInfo);
                }

                logger.DebugFormat("Erro na sincronia {0}", ex.ToString());
                throw;
            }
        }

        public void ExecuteSync()
        {
            // A default CancellationToken is never canceled, so the token checks never stop this
            // run.
            ExecuteSync(new CancellationToken());
        }



        #endregion Quota Balance Sync

        /// <summary>
        /// Clears debits and both balance tables, the same set QuotaChange clears for non-Printers
        /// quotas.
        /// </summary>
        public void RemoveAll()
        {
            new RepositorioAdoQuotaDebits().RemoveAll();
            new RepositorioAdoSyncBalancesValues().Remove();
            new RepositorioAdoUnsyncBalancesValues().Remove();
        }
    }
}
