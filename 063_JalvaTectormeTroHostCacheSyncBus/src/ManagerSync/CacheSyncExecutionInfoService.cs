/*
 * Keeps one execution-status record per cache sync type in the parameters repository, storing each
 * CacheSyncExecutionInfo as JSON under a parameter named after the type. Reads turn that JSON back
 * into objects. UpdateSyncExecutionInfo inserts the row on the first write and overwrites it after
 * that, so a type has no record until something saves one.
 */
using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;
using tormeTro.Host.CacheSyncManager.Contracts;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business.ManagerSync
{
    public class CacheSyncExecutionInfoService : ICacheSyncExecutionInfoService
    {
        private IRepositorioParameters _repositorioParameters;

        public CacheSyncExecutionInfoService()
        {
            _repositorioParameters = new RepositorioAdoParameters();
        }

        /// <summary>
        /// Throws NotSupportedException, so in this class status records can only be read and saved
        /// by type.
        /// </summary>
        public void ClearAllSyncExecutionInfos()
        {
            throw new NotSupportedException();
        }

        public CacheSyncExecutionInfo Retrieve(int id)
        {
            throw new NotSupportedException();
        }

        public List<CacheSyncExecutionInfo> RetrieveAllSyncExecutionInfos()
        {
            var retorno = new List<CacheSyncExecutionInfo>();
            // Walks every CacheSyncType value and skips types with no stored parameter. The list
            // therefore holds at most one entry per type, in enum order, and is empty when nothing
            // was saved.
            var types = Enum.GetValues(typeof(CacheSyncType));
            foreach (var cacheSyncType in types)
            {
                var param = _repositorioParameters.Retrieve(cacheSyncType.ToString());
                if (param != null)
                {
                    retorno.Add(JsonHelper.Deserialize<CacheSyncExecutionInfo>(param.Value));
                }
            }

            return retorno;
        }

        public CacheSyncExecutionInfo RetrieveLastStatusByType(CacheSyncType syncType)
        {
            var param = _repositorioParameters.Retrieve(syncType.ToString());
            return param != null ? JsonHelper.Deserialize<CacheSyncExecutionInfo>(param.Value) : null;
        }

        public void UpdateSyncExecutionInfo(CacheSyncExecutionInfo obj)
        {
            // Looks up by obj.CacheType, while both readers look up by the enum name, so a saved
            // record is found by type only when CacheType holds that same name.
            var param = _repositorioParameters.Retrieve(obj.CacheType);
            if (param == null)
            {
                var toSave = new Parameters()
                {
                    Name = obj.CacheType,
                    Value = JsonHelper.Serialize(obj)
                };
                _repositorioParameters.Insert(toSave);
                return;
            }

            param.Value = JsonHelper.Serialize(obj);
            _repositorioParameters.Update(param);
        }
    }
}
