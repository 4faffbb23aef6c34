/*
 * Runs the synchronization of one cache type, observing a cancellation token.
 */
using System.Threading;

namespace tormeTro.Host.CacheSyncManager.Contracts
{
    public interface ICacheSynchronizationManager
    {
        void ExecuteSync(CacheSyncType syncType, CancellationToken token);
    }
}
