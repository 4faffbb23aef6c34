/*
 * Declares a queueable task that also exposes its cache sync execution record.
 */
using tormeTro.Host.Application.SyncManager.Interfaces.Common;
using tormeTro.Host.CacheSyncManager.Contracts;

namespace JalvaTec.tormeTro.Host.Application.SyncManager.Interfaces
{
    public interface ICacheSyncTask : IQueableTask
    {
        CacheSyncExecutionInfo ExecutionInfo { get; }
    }
}
