/*
 * Synchronizes print applications, either without arguments or with a given sync execution info.
 */
using JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule;

namespace JalvaTec.tormeTro.Host._360.Domain.JobsModule
{
    public interface IPrintApplicationsSyncService
    {
        void SynchronizePrintApplications();
        void SynchronizePrintApplications(_360SyncExecutionInfo syncInfo);
    }
}
