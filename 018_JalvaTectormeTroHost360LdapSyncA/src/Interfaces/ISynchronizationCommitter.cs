using JalvaTec.tormeTro.Host.Domain.DomainConnectionSettingsModule;
using JalvaTec.tormeTro.Host.Domain.SyncModule;


namespace JalvaTec.tormeTro.Host._360.LdapSync.Application.Interfaces
{
    /// <summary>
    /// Defines a service to commit accounts metadata from sync executions.
    /// </summary>
    public interface ISynchronizationCommitter
    {
        /// <summary>
        /// Tries to finish the batches still pending for this run.
        /// </summary>
        void TryCompletePendingSyncFileBatches(DomainConnectionSettings domainConnectionSettings, SyncExecutionInfo syncExecutionInfo);
        /// <summary>
        /// Commits the batches of this run that were already processed.
        /// </summary>
        void CommitProcessedSyncFileBatches(DomainConnectionSettings domainConnectionSettings, SyncExecutionInfo syncExecutionInfo);
    }
}
