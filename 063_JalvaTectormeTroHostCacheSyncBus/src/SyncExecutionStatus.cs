/*
 * Holds one cache sync's reported state: cache type, status, description, a sync-now button text
 * and sync type.
 */
using tormeTro.Host.CacheSyncManager.Contracts;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business
{
    public class SyncExecutionStatus
    {
        public string CacheType { get; set; }

        public CacheSyncStatus Status { get; set; }

        public string Description { get; set; }

        public string SincronizeNowBtn { get; set; }

        public CacheSyncType CacheSyncType { get; set; }
    }
}
