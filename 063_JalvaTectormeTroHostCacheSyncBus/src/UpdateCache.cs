/*
 * Refreshes the local caches. It reads the stored control ids, picks an enterprise key by server
 * type and asks SyncUpdateData for the map of changed caches. For each cache flagged true, it
 * fetches the data, parses it with the parser chosen by position, writes it through UpdateDB and
 * stores the returned last id. Each cache runs in its own try block, so a failure is logged and
 * the loop moves on.
 */
using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Common.Metadata.General;
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO;
using JalvaTec.tormeTro.Host.Cache.Common.Log;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.ServerSettings;
using Settings = JalvaTec.tormeTro.Host.Business.Settings;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business
{
    public class UpdateCache
    {
        public void SetCacheData(bool isForceSync)
        {
            Logger.Debug("SetCacheData Inicio");
            var  controlIds = new ControlIds();
            string controlIdValues = controlIds.GetControlIdValues(isForceSync);
            string enterpriseKey = "";

            switch (Settings.ServerType)
            {
                case ServerType.Cloud:
                    enterpriseKey = CloudTormetro.EnterpriseKeyCloud;
                    break;
                case ServerType.Hybrid:
                    enterpriseKey = (HybridTormetro.IsUseEnterpriseKeyFor360
                        ? HybridTormetro.EnterpriseKey360
                        : string.Empty);
                    break;
                case ServerType.Local:
                    enterpriseKey = string.Empty;
                    break;
                default:
                    break;
            }
            var syncUpdateData = new SyncUpdateData();
            Logger.Debug("SetCacheData", string.IsNullOrEmpty(enterpriseKey) ? "EnterpriseKey empty" : "EnterpriseKey set");
            Logger.Debug("GetChanges");
            var changes = syncUpdateData.GetChanges(enterpriseKey, controlIdValues);
            
            // i is the cache id passed to GetData, ParseFactory and UpdateDB.Updade. It starts at
            // 1 for a forced sync and at 2 for a normal one, where CacheAccounts is dropped from
            // the map, so the first remaining entry is treated as id 2.
            int i = 2;
            if (isForceSync)
            {
                i = 1;// se forçar todos as caches sâo atualizados
            }
            else
            {
                Logger.Debug("Force SetCacheData remove CacheAccounts");
                changes.Remove("CacheAccounts");//quando é o sincronizador essa cache não pode ser atualizada
            }

                foreach (KeyValuePair<string, bool> keyValuePair in changes)
                {
                    try
                    {
                        // Entries flagged false are skipped but still advance i, so each entry
                        // keeps the id of its position.
                        if (keyValuePair.Value)//verifica se a cache deve ser atualizada
                        {
                            Logger.Debug("GetData " + keyValuePair.Key,i.ToString());
                            // GetData returns the raw data and, through lastId, the id that
                            // SalveLastId later stores for this cache.
                            string _data = syncUpdateData.GetData(enterpriseKey, i, out string lastId);
                            object obj = ParseFactory.CreateParse(i).Parse(_data);
                            Logger.Debug("Updade " + keyValuePair.Key);
                            UpdateDB.Updade(obj, i);
                            Logger.Debug("SetCache SalveLastId", lastId);
                            SalveLastId(lastId, keyValuePair.Key);
                        }
                       
                        i++;
                    }
                    catch (Exception e)
                    {
                        Logger.Debug("SetCacheData Error", e.Message);
                        // A failure also advances i so later caches keep their ids. A failure
                        // before SalveLastId leaves that cache's stored last id unchanged.
                        i++;
                    }
                }
            Logger.Debug("SetCacheData Final");
        }

        /// <summary>
        /// Inserts a control row when none exists for the cache name, and otherwise updates it.
        /// lastId must be numeric text within int range or Convert.ToInt32 throws, and a null
        /// lastId is stored as 0.
        /// </summary>
        private void SalveLastId(string lastId, string cacheName)
        {
            var controlUpdate = new ControlUpdate
            {
                ControlIdName = cacheName,
                Value = System.Convert.ToInt32(lastId)
            };

            var repositorioAdoControlUpdate = new RepositorioAdoControlUpdate();
            var controlUpdateSearch = repositorioAdoControlUpdate.RetrieveByControlIdName(cacheName);
            if (controlUpdateSearch == null)
            {
                repositorioAdoControlUpdate.Insert(controlUpdate);
            }
            else
            {
                repositorioAdoControlUpdate.Update(controlUpdate);
            }
        }
    }
}
