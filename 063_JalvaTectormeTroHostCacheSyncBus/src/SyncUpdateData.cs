using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers;
using JalvaTec.tormeTro.Host.Cache.Sync.DC;
using JalvaTec.Core.Globalization;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business
{
    public class SyncUpdateData
    {
        /// <summary>
        /// The parsed reply must list at least 20 positional "0"/"1" flags, and their order is
        /// fixed. The value at index 0 maps to CacheAccounts and index 19 to CacheDriversQualities,
        /// so reordering on either side swaps the flags.
        /// </summary>
        public Dictionary<string, bool> GetChanges(string enterpriseKey, string listaDeIDs)
        {
            List<string> results = null;
            Dictionary<string, bool> re = null;
            try
            {
                var syncInfo = (string)new SyncPolicies().GetChanges(enterpriseKey, listaDeIDs);                
                ChangesParser parser = new ChangesParser();
                results = (List<string>)parser.Parse(syncInfo);
                re = new Dictionary<string, bool>();
                // Convert.ToByte followed by ToBoolean turns "0" into false and any value from 1
                // to 255 into true. Non-numeric text, or fewer than 20 items, throws and is
                // rethrown below with the localized prefix.
                re.Add("CacheAccounts", Convert.ToBoolean(Convert.ToByte(results[0])));
                re.Add("CacheDomains", Convert.ToBoolean(Convert.ToByte(results[1])));
                re.Add("CacheCostAccounts", Convert.ToBoolean(Convert.ToByte(results[2])));
                re.Add("CacheAccountsGroups", Convert.ToBoolean(Convert.ToByte(results[3])));
                re.Add("CachePrintersDevices", Convert.ToBoolean(Convert.ToByte(results[4])));
                re.Add("CachePrintersQueues", Convert.ToBoolean(Convert.ToByte(results[5])));
                re.Add("CacheMachines", Convert.ToBoolean(Convert.ToByte(results[6])));
                re.Add("CachePrintersDevicesGroups", Convert.ToBoolean(Convert.ToByte(results[7])));
                re.Add("CachePrintersDevicesBillingRules", Convert.ToBoolean(Convert.ToByte(results[8])));
                re.Add("CachePrintApplications", Convert.ToBoolean(Convert.ToByte(results[9])));
                re.Add("CachePrintQualities", Convert.ToBoolean(Convert.ToByte(results[10])));
                re.Add("CachePolicies", Convert.ToBoolean(Convert.ToByte(results[11])));
                re.Add("CachePoliciesFeaturesParameters", Convert.ToBoolean(Convert.ToByte(results[12])));
                re.Add("CachePoliciesMembers", Convert.ToBoolean(Convert.ToByte(results[13])));
                re.Add("CachePoliciesMessages", Convert.ToBoolean(Convert.ToByte(results[14])));
                re.Add("CachePoliciesBehaviorsParameters", Convert.ToBoolean(Convert.ToByte(results[15])));
                re.Add("CachePoliciesParameters", Convert.ToBoolean(Convert.ToByte(results[16])));
                re.Add("CacheAccountsAliases", Convert.ToBoolean(Convert.ToByte(results[17])));
                re.Add("CachePrintersDevicesConsolidation", Convert.ToBoolean(Convert.ToByte(results[18])));
                re.Add("CacheDriversQualities", Convert.ToBoolean(Convert.ToByte(results[19])));  
            }
            catch (Exception ex)
            {
                throw new Exception(ResourceHelper.GetString("SyncServerChanges") + " " + ex.Message, ex);
            }
            return re;
        }

        /// <summary>
        /// Returns the parsed attachment as text. lastId receives the update marker parsed from the
        /// out value that came with it, so callers can ask for later changes.
        /// </summary>
        public string GetData(string enterpriseKey, int objectId, out string lastId)
        {
            string re = string.Empty;
            try
            {
                string dataLastUpdate;
                var attachment = (System.IO.Stream)new SyncPolicies().GetData(enterpriseKey, objectId, out dataLastUpdate);
                DataAttachmentParser attachmentParse = new DataAttachmentParser();
                re = (string)attachmentParse.Parse(attachment);

                DataResponseParser dataResponse = new DataResponseParser();
                // lastId is assigned only on success. On any failure the wrapping exception is
                // thrown, so no value is returned.
                lastId = dataResponse.Parse(dataLastUpdate).ToString();
            }
            catch (Exception ex)
            {                
                throw new Exception("Erro ao buscar obejto atualizado:", ex);
            }
            return re;
        }


        /// <summary>
        /// Same flow as GetData, but it calls the service's GetData_v520 operation.
        /// </summary>
        public string GetData_v520(string enterpriseKey, int objectId, out string lastId)
        {
            string re = string.Empty;
            try
            {
                string dataLastUpdate;
                var attachment = (System.IO.Stream)new SyncPolicies().GetData_v520(enterpriseKey, objectId, out dataLastUpdate);
                DataAttachmentParser attachmentParse = new DataAttachmentParser();
                re = (string)attachmentParse.Parse(attachment);

                DataResponseParser dataResponse = new DataResponseParser();
                lastId = dataResponse.Parse(dataLastUpdate).ToString();
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao buscar obejto atualizado:", ex);
            }
            return re;
        }
      
    }
}
