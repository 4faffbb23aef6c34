/*
 * Synchronizes users, either standalone or within a run tracked by _360SyncExecutionInfo.
 */
using JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule;

namespace JalvaTec.tormeTro.Host._360.Domain.UsersModule
{
    public interface IUsersSyncService
    {
        void SynchronizeUsers();
        void SynchronizeUsers(_360SyncExecutionInfo syncInfo);
    }
}
