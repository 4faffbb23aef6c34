/*
 * Two overloads synchronize printer cost groups, one taking no arguments and one taking a
 * _360SyncExecutionInfo.
 */
namespace JalvaTec.tormeTro.Host._360.Domain.PrintersModule.PrinterCostGroupsModule
{
    public interface IPrinterCostGroupsSyncService
    {
        void SynchronizePrinterCostGroups();
        void SynchronizePrinterCostGroups(ServerSyncModule._360SyncExecutionInfo syncInfo);
    }
}
