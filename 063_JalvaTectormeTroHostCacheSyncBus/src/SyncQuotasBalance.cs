/*
 * Pulls quota balances from the sync service and hands them to QuotaBalanceHelper for storage. The
 * cached quota record, which the quota info sync writes, decides the path. Printers mode only
 * makes the request. Other modes pick the enterprise key from the server type, then parse a stream
 * reply from attachment to JSON to Balances.
 */
using System.IO;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO;
using JalvaTec.tormeTro.Host.Cache.Common.Log;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers.Entities;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers.JsonParsers;
using JalvaTec.tormeTro.Host.Cache.Sync.DC;
using ServerSettings = JalvaTec.tormeTro.Host.Business.ServerSettings;
using Settings = JalvaTec.tormeTro.Host.Business.Settings;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business
{
    public class SyncQuotasBalance
    {        
        public void GetBalances()
        {            
            var repositorioAdoQuotaInfo = new RepositorioAdoQuotaInfo();
            // A stored quota record is required, because QuotaObjectType is read from it with no
            // null check, so the quota info sync must have saved one first.
            var quotaInfo = repositorioAdoQuotaInfo.Retrieve();
            if (quotaInfo.QuotaObjectType == QuotaObjectTypes.Printers)
            {
                // In Printers mode (360 quotas) balances are requested with an empty key, and the result is
                // not parsed or saved here.
                new SyncQuotas().GetBalances("");
                return;
            }
               
            Logger.Debug("GetBalances Inicio");
            // Same key choice as the quota info sync: the Cloud key, the Hybrid 360 key only when
            // its flag is on, and otherwise empty.
            var enterpriseKey = string.Empty;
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

            Logger.Debug("GetBalances", enterpriseKey);

            var response = new SyncQuotas().GetBalances(enterpriseKey);

            // A non-stream reply is logged in its string form and QuotaBalanceHelper is not
            // called, so nothing is saved here.
            if (!(response is Stream))
            {
                Logger.Debug("Retornou String:  ", response.ToString());
                return;
            }
            var attachmentParser = new DataAttachmentParser();
            var balacesOnJson = (string)attachmentParser.Parse((Stream)response);
            var balance = new BalancesJsonParser();
            QuotaBalanceHelper.SalveQuotasBalances((Balances)balance.Parse(balacesOnJson));
        }
    }
}
