/*
 * Pulls the enterprise's quota configuration from the remote quota service and stores it as the
 * single local QuotaInfo row. ExecuteSync marks the CacheQuotaInfo status as Processing, fetches
 * and parses the response, passes the parsed QuotaInfo to SalveQuotaInfo and then marks the status
 * FinishedSuccessfully. SalveQuotaInfo inserts a first row. When a row already exists, it lets
 * QuotaChange clear quota data that no longer fits and then overwrites the row. A configuration
 * change empties either the local debit and balance tables or, for Printers, the quota service's
 * own data.
 */
using System;
using System.Threading;
using JalvaTec.tormeTro.Host._360.Domain.QuotasModule;
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers.JsonParsers;
using JalvaTec.tormeTro.Host.Cache.Sync.DC;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;
using tormeTro.Host.CacheSyncManager.Contracts;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business.ManagerSync.QuotaSyncServices
{
    public class QuotaInfoSyncService : CacheSyncService
    {
        /// <summary>
        /// All five repositories are created once per instance; only QuotaChange uses the debit,
        /// balance and user ones.
        /// </summary>
        private IRepositorioQuotaInfo _repositorioQuotaInfo;

        private IRepositorioQuotaDebits _repositorioQuotaDebits;
        private IRepositorioSyncBalancesValues _repositorioSyncBalancesValues;
        private IRepositorioUnsyncBalancesValues _repositorioUnsyncBalancesValues;
        private IRepositorioUser _repositorioUser;

        public QuotaInfoSyncService()
        {
            _repositorioQuotaInfo = new RepositorioAdoQuotaInfo();
            _repositorioQuotaDebits = new RepositorioAdoQuotaDebits();
            _repositorioSyncBalancesValues = new RepositorioAdoSyncBalancesValues();
            _repositorioUnsyncBalancesValues = new RepositorioAdoUnsyncBalancesValues();
            _repositorioUser = new RepositorioAdoUser();
        }

        public override void ExecuteSync(CancellationToken token)
        {
            // When no status record exists for this type, every status update below is skipped and
            // the run goes on without being recorded.
            var cacheSyncExecutionInfo = cacheSyncExecutionInfoService.RetrieveLastStatusByType(CacheSyncType.CacheQuotaInfo);
            
            try
            {
                if (cacheSyncExecutionInfo != null)
                {
                    logger.Info("Atualizando status de sincronia no banco de dados.");
                    cacheSyncExecutionInfo.UpdateStatus(CacheSyncStatus.Processing);
                    cacheSyncExecutionInfoService.UpdateSyncExecutionInfo(cacheSyncExecutionInfo);
                }

                logger.InfoFormat("GetInformation enterpriseKey {0}", EnterpriseKey);
                var dataAttachment = new SyncQuotas().GetInformation(EnterpriseKey);
                // Cancellation is checked only here, after the remote call returns; a cancel
                // requested later does not stop the parse or the save.
                CheckForCancelationRequested(token);
                // Only a Stream carries quota data; any other response leaves local data untouched
                // and is still marked FinishedSuccessfully.
                if (dataAttachment is System.IO.Stream)
                {
                    var dataAttachmentParser = new DataAttachmentParser();
                    // Both parsers return object, and the casts to string and to QuotaInfo throw
                    // InvalidCastException on any other type, which ends in the Failed handler.
                    var data = (string)dataAttachmentParser.Parse((System.IO.Stream) dataAttachment);

                    var informationParser = new QuotaInfoJsonParser();

                    logger.InfoFormat("GetInformation SalveQuotaInfo");

                    var informations = (QuotaInfo)informationParser.Parse(data);
                    SalveQuotaInfo(informations);
                }

                if (cacheSyncExecutionInfo != null)
                {
                    logger.Info("Atualizando status de sincronia no banco de dados.");
                    cacheSyncExecutionInfo.UpdateStatus(CacheSyncStatus.FinishedSuccessfully);
                    cacheSyncExecutionInfoService.UpdateSyncExecutionInfo(cacheSyncExecutionInfo);
                }

            }
            catch (OperationCanceledException ex)
            {
                // A cancellation is recorded as Canceled, not Failed, and then rethrown.
                if (cacheSyncExecutionInfo != null)
                {
                    cacheSyncExecutionInfo.UpdateStatus(CacheSyncStatus.Canceled, ex);
                    cacheSyncExecutionInfoService.UpdateSyncExecutionInfo(cacheSyncExecutionInfo);
                }
                
                logger.DebugFormat("Sincronia cancelada {0}", ex.ToString());
                throw;
            }
            catch (Exception ex)
            {
                // Any other failure, including one from the Processing update or from the save, is
                // recorded as Failed with the exception and then rethrown.
                if (cacheSyncExecutionInfo != null)
                {
                    cacheSyncExecutionInfo.UpdateStatus(CacheSyncStatus.Failed, ex);
                    cacheSyncExecutionInfoService.UpdateSyncExecutionInfo(cacheSyncExecutionInfo);
                }
                
                logger.DebugFormat("Erro na sincronia: {0}", ex.ToString());
                throw;
            }
        }

        private void SalveQuotaInfo(QuotaInfo quotaInfo)
        {
            // Retrieve takes no key, so the table holds a single quota info row; null means
            // nothing has been stored yet and leads to an insert.
            var quotainfoOnDb = _repositorioQuotaInfo.Retrieve();
            try
            {
                if (quotainfoOnDb == null)
                {
                    _repositorioQuotaInfo.Insert(quotaInfo);
                }
                else
                {
                    // QuotaChange runs before the overwrite so it compares against the stored
                    // values. If it throws, the update is skipped, the old row stays, and the next
                    // run detects the same change again.
                    QuotaChange(quotaInfo, quotainfoOnDb);

                    // Copies the stored key onto the incoming object so that Update targets the
                    // existing row.
                    quotaInfo.QuotaInfoID = quotainfoOnDb.QuotaInfoID;
                    _repositorioQuotaInfo.Update(quotaInfo);

                }
            }
            catch (Exception ex)
            {
                // Only the message is logged here; after the rethrow, ExecuteSync's Failed handler
                // logs the full exception as well.
                logger.DebugFormat("GetInformation SalveQuotaInfo Error: {0}", ex.Message);
                throw;
            }
        }

        private void QuotaChange(QuotaInfo quotaInfo, QuotaInfo quotainfoOnDb)
        {
            logger.InfoFormat("GetInformation QuotaChange");

            // A change in QuotasType, QuotasState or QuotaObjectType triggers the clearing; other
            // fields can change without touching stored debits or balances.
            if (quotainfoOnDb.QuotasType != quotaInfo.QuotasType || quotaInfo.QuotasState != quotainfoOnDb.QuotasState || quotaInfo.QuotaObjectType != quotainfoOnDb.QuotaObjectType)
            {

                // Branches on the previous object type: for Printers (360) the quota service clears its own
                // data, otherwise the local tables are emptied here.
                if (quotainfoOnDb.QuotaObjectType == QuotaObjectTypes.Printers)
                {
                    IoC.GetInstance().Get<IQuotasService>().ClearQuotaData();
                }
                else
                {
                    logger.InfoFormat("GetInformation QuotaChange limpando informações de quota");

                    _repositorioQuotaDebits.RemoveAll();
                    _repositorioSyncBalancesValues.Remove();
                    _repositorioUnsyncBalancesValues.Remove();

                    // After the tables are emptied, a non-zero new QuotasState also calls
                    // UpdateUnlimitedQuota on the users; a zero state skips this call.
                    if (quotaInfo.QuotasState != 0) _repositorioUser.UpdateUnlimitedQuota();
                }
            }
        }
    }
}
