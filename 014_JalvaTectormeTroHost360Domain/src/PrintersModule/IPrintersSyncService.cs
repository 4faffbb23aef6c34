/*
 * Downloads printers, with or without a _360SyncExecutionInfo passed in by the caller.
 */
using JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule;

namespace JalvaTec.tormeTro.Host._360.Domain.PrintersModule
{
    public interface IPrintersSyncService
    {
        void DownloadPrinters();
        void DownloadPrinters(_360SyncExecutionInfo syncInfo);
    }
}
