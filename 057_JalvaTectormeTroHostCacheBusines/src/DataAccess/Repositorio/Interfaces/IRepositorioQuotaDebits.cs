/*
 * Standalone QuotaDebits repository with long ids, not derived from IRepositorio, adding
 * last-record retrieval, removal and sync-related queries.
 */
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces
{
    public interface IRepositorioQuotaDebits
    {
        QuotaDebits Retrieve(long id);
        long Insert(QuotaDebits obj);
        void Update(QuotaDebits obj);
        List<QuotaDebits> RetrieveAll();
        QuotaDebits RetrieveLast();
        /// <summary>
        /// Returns int values rather than debit records, filtered by sync flag and a long last sync
        /// id.
        /// </summary>
        List<int> RetrieveAllByIsSyncQuotaDebit(bool isSyncQuotaDebit, long lastSyncId);
        List<QuotaDebits> RetrieveAllByControlId(int objectId, long lastSyncId);
        void Remove(QuotaDebits quotaDebits);
        void RemoveAll();
    }
}
