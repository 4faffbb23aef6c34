/*
 * Saves sync run records and reads back the latest run or the latest successful one. These two
 * differ whenever the last run did not succeed.
 */
namespace JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule
{
    public interface I360SyncExecutionsInfoRepository
    {
        _360SyncExecutionInfo GetLastSyncExecutionInfo();
        _360SyncExecutionInfo GetLastSuccessfulSyncExecutionInfo();
        void SaveSyncExecutionInfo(_360SyncExecutionInfo syncExecutionInfo);
        void DeleteAll();
    }
}
