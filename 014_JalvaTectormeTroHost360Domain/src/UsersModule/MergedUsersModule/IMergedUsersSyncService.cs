/*
 * Synchronizes merged users, either standalone or within a run tracked by _360SyncExecutionInfo.
 */
using JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule;

namespace JalvaTec.tormeTro.Host._360.Domain.UsersModule.MergedUsersModule
{
    public interface IMergedUsersSyncService
    {
        void SynchronizeMergedUsers();
        void SynchronizeMergedUsers(_360SyncExecutionInfo syncInfo);
    }
}
