/*
 * Runs account synchronization, either with no arguments or with a given sync execution info.
 */
using JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule;

namespace JalvaTec.tormeTro.Host._360.Domain.AccountsModule
{
    public interface IAccountsSyncService
    {
        void SynchronizeAccounts();
        void SynchronizeAccounts(_360SyncExecutionInfo syncInfo);
    }
}
