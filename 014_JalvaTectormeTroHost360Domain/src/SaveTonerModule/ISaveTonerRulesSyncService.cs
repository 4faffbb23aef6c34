/*
 * Syncs toner-saving rules, with or without a _360SyncExecutionInfo, and removes all of them.
 */
using JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule;

namespace JalvaTec.tormeTro.Host._360.Domain.SaveTonerModule
{
    public interface ISaveTonerRulesSyncService
    {
        void SyncRules();
        void SyncRules(_360SyncExecutionInfo syncInfo);

        void RemoveAll();
    }
}
