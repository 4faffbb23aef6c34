/*
 * Synchronizes server settings, either standalone or within a run tracked by
 * _360SyncExecutionInfo.
 */
using JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule;

namespace JalvaTec.tormeTro.Host._360.Domain.SettingsModule
{
    public interface IServerSettingsSyncService
    {
        void SynchronizeSettings();
        void SynchronizeSettings(_360SyncExecutionInfo syncInfo);
    }
}
