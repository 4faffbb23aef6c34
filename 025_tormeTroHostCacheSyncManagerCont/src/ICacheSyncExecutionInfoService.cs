/*
 * Defines how sync run records are stored and read back, including finding the latest record for a
 * given cache type.
 */
using System.Collections.Generic;

namespace tormeTro.Host.CacheSyncManager.Contracts
{
    public interface ICacheSyncExecutionInfoService
    {
        CacheSyncExecutionInfo Retrieve(int id);

        List<CacheSyncExecutionInfo> RetrieveAllSyncExecutionInfos();

        void UpdateSyncExecutionInfo(CacheSyncExecutionInfo obj);

        CacheSyncExecutionInfo RetrieveLastStatusByType(CacheSyncType syncType);

        void ClearAllSyncExecutionInfos();
    }
}
