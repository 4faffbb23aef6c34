/*
 * Exposes requests to sync one cache type, either queued or run immediately.
 */
namespace tormeTro.Host.CacheSyncManager.Contracts
{
    public interface ICacheSyncExecutionApiService
    {
        void QueueSync(CacheSyncType cacheType);

        void ForceSyncNow(CacheSyncType cacheType, bool forceSync = false);
    }
}
