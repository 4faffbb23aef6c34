/*
 * Contract for synchronizing disable-accounting rules, either with no arguments or with a
 * _360SyncExecutionInfo from the ServerSyncModule namespace.
 */
namespace JalvaTec.tormeTro.Host._360.Domain.PrintersModule.DisablePrinterAccountingRulesModule
{
    public interface IDisablePrinterAccountingRulesSyncService
    {
        void SynchronizeDisablePrinterAccountingRules();
        void SynchronizeDisablePrinterAccountingRules(ServerSyncModule._360SyncExecutionInfo syncInfo);
    }
}
