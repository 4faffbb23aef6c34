/*
 * Contract for a whole server sync. Sync360Objects runs one sync for a given execution record and
 * returns ServerSettings. Other members record runs, decide from an interval in minutes whether a
 * sync is due, reset the cache (restoration defaults to false) and check the host API status.
 */
using JalvaTec.tormeTro.Host._360.Domain.SettingsModule;

namespace JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule
{
    public interface I360SyncService
    {
        ServerSettings Sync360Objects(_360SyncExecutionInfo syncInfo);
        void SaveSyncExecutionInfo(_360SyncExecutionInfo syncInfo);

        _360SyncExecutionInfo GetLastSyncExecutionInfo();

        bool IsItTimeToSync();
        int GetSyncInterval();
        void SetSyncInterval(int intervalMinutes);

        void ResetCache(bool restoration = false);

        bool VerifySyncHostApiStatus();

        void DisableSaveTonerModule();
    }
}
