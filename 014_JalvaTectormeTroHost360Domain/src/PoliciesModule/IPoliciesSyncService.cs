/*
 * Synchronizes policies and policy members separately, each with or without a sync execution info,
 * and also offers RemoveAll.
 */
using JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule;

namespace JalvaTec.tormeTro.Host._360.Domain.PoliciesModule
{
    public interface IPoliciesSyncService
    {
        void SynchronizePolicies();
        void SynchronizePolicyMembers();
        void RemoveAll();

        void SynchronizePolicies(_360SyncExecutionInfo syncInfo);
        void SynchronizePolicyMembers(_360SyncExecutionInfo syncInfo);
    }
}
