/*
 * Synchronizes user groups, either standalone or within a run tracked by _360SyncExecutionInfo.
 */
using JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule;

namespace JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserGroupsModule
{
    public interface IUserGroupsSyncService
    {
        void SynchronizeUserGroups();

        void SynchronizeUserGroups(_360SyncExecutionInfo syncInfo);
    }
}
