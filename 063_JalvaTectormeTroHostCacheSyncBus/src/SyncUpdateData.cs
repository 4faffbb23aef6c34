/*
 * Wraps the SyncPolicies DataCenter client for cache synchronization. GetChanges turns the
 * DataCenter's change report into a map from cache table name to a changed flag. GetData and
 * GetData_v520 download one object's data together with its last-update marker. Each method
 * creates fresh client and parser objects per call and holds no state. Any failure is rethrown
 * wrapped in a new Exception that keeps the original as InnerException.
 */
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
        /// Positions in the parsed list are fixed: index 0 is CacheAccounts and index 19 is
        /// CacheDriversQualities, so changing either order mismatches flags and tables. Each entry
        /// goes through Convert.ToByte and then ToBoolean, so '0' gives false and '1' (or any value
        /// 1..255) gives true. Non-numeric text, values over 255, or a list with fewer than 20
        /// entries throws, and extra entries are ignored. A returned dictionary therefore always
        /// holds all 20 keys.
        /// </summary>
        public Dictionary<string, bool> GetChanges(string enterpriseKey, string listaDeIDs)
        {
            List<string> results = null;
            Dictionary<string, bool> changes = null;
            try
            {
                // The casts assume GetChanges returns a string and the parser returns a
                // List<string>. Anything else throws InvalidCastException, which is wrapped below
                // with the localized SyncServerChanges text.
                var syncInfo = (string)new SyncPolicies().GetChanges(enterpriseKey, listaDeIDs);                
                ChangesParser parser = new ChangesParser();
                results = (List<string>)parser.Parse(syncInfo);
                changes = new Dictionary<string, bool>();
                changes.Add("CacheAccounts", Convert.ToBoolean(Convert.ToByte(results[0])));
                changes.Add("CacheDomains", Convert.ToBoolean(Convert.ToByte(results[1])));
                changes.Add("CacheCostAccounts", Convert.ToBoolean(Convert.ToByte(results[2])));
                changes.Add("CacheAccountsGroups", Convert.ToBoolean(Convert.ToByte(results[3])));
                changes.Add("CachePrintersDevices", Convert.ToBoolean(Convert.ToByte(results[4])));
                changes.Add("CachePrintersQueues", Convert.ToBoolean(Convert.ToByte(results[5])));
                changes.Add("CacheMachines", Convert.ToBoolean(Convert.ToByte(results[6])));
                changes.Add("CachePrintersDevicesGroups", Convert.ToBoolean(Convert.ToByte(results[7])));
                changes.Add("CachePrintersDevicesBillingRules", Convert.ToBoolean(Convert.ToByte(results[8])));
                changes.Add("CachePrintApplications", Convert.ToBoolean(Convert.ToByte(results[9])));
                changes.Add("CachePrintQualities", Convert.ToBoolean(Convert.ToByte(results[10])));
                changes.Add("CachePolicies", Convert.ToBoolean(Convert.ToByte(results[11])));
                changes.Add("CachePoliciesFeaturesParameters", Convert.ToBoolean(Convert.ToByte(results[12])));
                changes.Add("CachePoliciesMembers", Convert.ToBoolean(Convert.ToByte(results[13])));
                changes.Add("CachePoliciesMessages", Convert.ToBoolean(Convert.ToByte(results[14])));
                changes.Add("CachePoliciesBehaviorsParameters", Convert.ToBoolean(Convert.ToByte(results[15])));
                changes.Add("CachePoliciesParameters", Convert.ToBoolean(Convert.ToByte(results[16])));
                changes.Add("CacheAccountsAliases", Convert.ToBoolean(Convert.ToByte(results[17])));
                changes.Add("CachePrintersDevicesConsolidation", Convert.ToBoolean(Convert.ToByte(results[18])));
                changes.Add("CacheDriversQualities", Convert.ToBoolean(Convert.ToByte(results[19])));  
            }
            catch (Exception ex)
            {
                throw new Exception(ResourceHelper.GetString("SyncServerChanges") + " " + ex.Message, ex);
            }
            return changes;
        }

        /// <summary>
        /// The attachment stream is parsed into the returned text first. Then the separate
        /// last-update string from the out parameter is parsed, and the parser's result is
        /// converted to text for lastId. Any failure, including a wrong cast, is rethrown wrapped,
        /// so a normal return always carries both values.
        /// </summary>
        public string GetData(string enterpriseKey, int objectId, out string lastId)
        {
            string data = string.Empty;
            try
            {
                string dataLastUpdate;
                var attachment = (System.IO.Stream)new SyncPolicies().GetData(enterpriseKey, objectId, out dataLastUpdate);
                DataAttachmentParser attachmentParse = new DataAttachmentParser();
                data = (string)attachmentParse.Parse(attachment);

                DataResponseParser dataResponse = new DataResponseParser();
                lastId = dataResponse.Parse(dataLastUpdate).ToString();
            }
            catch (Exception ex)
            {                
                throw new Exception("Erro ao buscar obejto atualizado:", ex);
            }
            return data;
        }


        /// <summary>
        /// Follows the same steps as GetData but calls the SyncPolicies GetData_v520 endpoint. The
        /// parsing and error wrapping are identical, so keep both methods in step when changing
        /// either.
        /// </summary>
        public string GetData_v520(string enterpriseKey, int objectId, out string lastId)
        {
            string data = string.Empty;
            try
            {
                string dataLastUpdate;
                var attachment = (System.IO.Stream)new SyncPolicies().GetData_v520(enterpriseKey, objectId, out dataLastUpdate);
                DataAttachmentParser attachmentParse = new DataAttachmentParser();
                data = (string)attachmentParse.Parse(attachment);

                DataResponseParser dataResponse = new DataResponseParser();
                lastId = dataResponse.Parse(dataLastUpdate).ToString();
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao buscar obejto atualizado:", ex);
            }
            return data;
        }
      
    }
}
