/*
 * Synchronizes selectable accounts, either standalone or within a tracked run. RemoveAll takes no
 * run record.
 */
using JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule;

namespace JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserSelectableAccountModule
{
    public interface IUserSelectableAccountsSyncService
    {
        void SynchronizeUserSelectableAccounts();
        void SynchronizeUserSelectableAccounts(_360SyncExecutionInfo syncInfo);
        void RemoveAll();
    }
}
