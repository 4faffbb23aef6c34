/*
 * Sync kinds. Incremental is 0 and is therefore the default value.
 */
namespace JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule
{
    public enum _360SyncType
    {
        Incremental,
        Full
    }
}
