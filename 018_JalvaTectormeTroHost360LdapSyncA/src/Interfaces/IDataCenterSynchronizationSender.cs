using JalvaTec.tormeTro.Host.Domain.DomainConnectionSettingsModule;
using JalvaTec.tormeTro.Host.Domain.SyncModule;

namespace JalvaTec.tormeTro.Host._360.LdapSync.Application.Interfaces
{
    /// <summary>
    /// Defines a service for sending synchronization files to a data center.
    /// </summary>
    public interface IDataCenterSynchronizationSender
    {
        /// <summary>
        /// Sends synchronization file batches to a data center.
        /// </summary>
        void SendPendingSyncFileBatches(DomainConnectionSettings domainConnectionSettings, SyncExecutionInfo syncExecutionInfo);
        
        /// <summary>
        /// Cancels a single batch; the batch is an entity from the LdapSync domain, not one tied to
        /// a given sync run.
        /// </summary>
        void CancelSyncFileBatch(Domain.Entities.SyncFileBatch batch);
    }
}
