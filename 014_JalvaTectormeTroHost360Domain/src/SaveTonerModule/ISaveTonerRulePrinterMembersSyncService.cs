/*
 * Syncs printer rule members, with or without a caller-supplied _360SyncExecutionInfo.
 */
using JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule;

namespace JalvaTec.tormeTro.Host._360.Domain.SaveTonerModule
{
    public interface ISaveTonerRulePrinterMembersSyncService
    {
        void SyncMembers();
        void SyncMembers(_360SyncExecutionInfo syncInfo);
    }
}
