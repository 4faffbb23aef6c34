/*
 * Queues a sync, or runs one at once with an optional force flag, for the given domain connection
 * settings, and reports whether a sync is processing.
 */
using JalvaTec.tormeTro.Host.Domain.DomainConnectionSettingsModule;

namespace JalvaTec.tormeTro.Host.Domain.Interfaces.ApiHelpers
{
    public interface ISyncExecutionApiService
    {
        void QueueSync(DomainConnectionSettings conSettings);

        void ForceSyncNow(DomainConnectionSettings conSettings, bool forceSync = false);

        bool IsProcessing();
    }
}
