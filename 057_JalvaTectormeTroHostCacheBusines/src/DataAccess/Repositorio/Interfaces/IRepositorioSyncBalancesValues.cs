/*
 * SyncBalancesValues repository contract adding lookups by user id, with or without a corporative
 * flag, bulk insertion, removal by user id and a parameterless Remove.
 */
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces
{
    public interface IRepositorioSyncBalancesValues : IRepositorio<SyncBalancesValues>
    {
        SyncBalancesValues RetrieveByUser(int userId, bool isCorporative);
        SyncBalancesValues RetrieveByUserId(int userId);
        void RemoveByUserId(int userId);
        void InsertAll(List<SyncBalancesValues> values);
        void Remove();
    }
}
