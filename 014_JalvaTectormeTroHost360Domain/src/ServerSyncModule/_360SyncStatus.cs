/*
 * Sync run states, each a single bit: 1, 2, 4 and 8. No member is 0, so default(_360SyncStatus)
 * matches no named state.
 */
namespace JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule
{
    public enum _360SyncStatus
    {
        Processing = 1,
        Success = 2,
        Failed = 4,
        Aborted = 8
    }
}
