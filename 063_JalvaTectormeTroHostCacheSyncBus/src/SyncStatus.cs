/*
 * Three sync states: updated, outdated, or server unavailable.
 */
namespace JalvaTec.tormeTro.Host.Cache.Sync.Business
{
    public enum SyncStatus
    {
        Updated,
        Outdated,
        ServerUnavailable
    }
}
