/*
 * Fetches the quota configuration from the sync service and stores it as the single cached quota
 * record. GetInformation chooses the enterprise key from the server type and asks for the
 * information. Only when a stream comes back does it turn the attachment into JSON and then into a
 * QuotaInfo. Saving inserts when nothing is cached. Otherwise it first compares the new record
 * with the stored one, clears quota data when type, state or object type changed, and then
 * overwrites the stored row under its existing id.
 */
using System;
using System.IO;
using JalvaTec.tormeTro.Host._360.Domain.QuotasModule;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO;
using JalvaTec.tormeTro.Host.Cache.Common.Log;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers.JsonParsers;
using JalvaTec.tormeTro.Host.Cache.Sync.DC;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;
using ServerSettings = JalvaTec.tormeTro.Host.Business.ServerSettings;
using Settings = JalvaTec.tormeTro.Host.Business.Settings;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business
{
    public class SyncQuotaInfo
    {
        /// <summary>
        /// Compared with the incoming QuotasState after a change to decide whether users are
        /// switched to unlimited quota.
        /// </summary>
        private const int QUOTA_STATE_DISABLED = 0;

        public void GetInformation()
        {
            Logger.Debug("GetInformation Inicio");
            // Stays empty for Local, for Hybrid without the 360 key flag, and for any server type
            // the switch does not list.
            var enterpriseKey = "";
            switch (Settings.ServerType)
            {
                case ServerSettings.ServerType.Cloud:
                    enterpriseKey = ServerSettings.CloudTormetro.EnterpriseKeyCloud;
                    break;

                case ServerSettings.ServerType.Hybrid:
                    enterpriseKey = ServerSettings.HybridTormetro.IsUseEnterpriseKeyFor360 ? ServerSettings.HybridTormetro.EnterpriseKey360 : string.Empty;
                    break;
                case ServerSettings.ServerType.Local:
                    enterpriseKey = string.Empty;
                    break;
            }

            Logger.Debug("GetInformation enterpriseKey", enterpriseKey);

            var response = new SyncQuotas().GetInformation(enterpriseKey);

            // Any other response is dropped without saving or logging, so the cached quota info
            // stays as it was.
            if (response is Stream)
            {
                var attachmentParser = new DataAttachmentParser();
                var quoataInfoOnJson = (string)attachmentParser.Parse((Stream)response);
                var quotaInfo = new QuotaInfoJsonParser();
                Logger.Debug("GetInformation SalveQuotaInfo");
				SalveQuotaInfo((QuotaInfo)quotaInfo.Parse(quoataInfoOnJson));
            }
        }
		
		private void SalveQuotaInfo(QuotaInfo quotaInfo)
        {
            // The try below covers only the writes, so a failing read throws without the error
            // log.
            var quotaInfoDB = new RepositorioAdoQuotaInfo().Retrieve();
            try
            {
                if (quotaInfoDB == null)
                {                    
                    new RepositorioAdoQuotaInfo().Insert(quotaInfo);
                }
                else
                {
                    // Must run before Update, since it compares against the stored values that the
                    // update replaces.
                    QuotaChange(quotaInfo, quotaInfoDB);
                    // Reusing the stored id makes Update overwrite the existing row instead of
                    // adding a second one.
                    quotaInfo.QuotaInfoID = quotaInfoDB.QuotaInfoID;
                    new RepositorioAdoQuotaInfo().Update(quotaInfo);                    
                }
            }
            catch (Exception ex)
            {
                Logger.Debug("GetInformation SalveQuotaInfo Error", ex.Message);
                // Only the message is logged, and the exception is rethrown to the caller of
                // GetInformation.
                throw;
            }
        }

        private void QuotaChange(QuotaInfo quotaInfo, QuotaInfo quotainfoOnDb)
        {
            Logger.Debug("GetInformation QuotaChange");
            // A difference in any one of the three fields counts as a change. For example, a
            // stored state of 1 and a new state of 0 triggers clearing, and because 0 is the
            // disabled state, users are also set to unlimited quota when the stored mode is not
            // Printers.
            if (quotainfoOnDb.QuotasType != quotaInfo.QuotasType
                || quotaInfo.QuotasState != quotainfoOnDb.QuotasState
                || quotaInfo.QuotaObjectType != quotainfoOnDb.QuotaObjectType)
            {
                // When the saved mode was Printers (360 quotas), clearing is left to the quota service, and
                // the local debits and balances are kept.
                if (quotainfoOnDb.QuotaObjectType == QuotaObjectTypes.Printers)
                {
                    IoC.GetInstance().Get<IQuotasService>().ClearQuotaData();
                    return;
                }

                Logger.Debug("GetInformation QuotaChange limpando informações de quota");                
                // Debits and both balance stores are emptied so that values built under the old
                // settings do not carry over.
                new RepositorioAdoQuotaDebits().RemoveAll();
                new RepositorioAdoSyncBalancesValues().Remove();
                new RepositorioAdoUnsyncBalancesValues().Remove();
                if (quotaInfo.QuotasState == QUOTA_STATE_DISABLED) new RepositorioAdoUser().UpdateUnlimitedQuota();
            }
        }
    }
}
