/*
 * Synchronizes server parameters, either standalone or within a run tracked by
 * _360SyncExecutionInfo.
 */
using JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule;

namespace JalvaTec.tormeTro.Host._360.Domain.ServerParametersModule
{
    public interface IServerParametersSyncService
    {
        void SynchronizeServerParameters();
        void SynchronizeServerParameters(_360SyncExecutionInfo syncInfo);
    }
}
