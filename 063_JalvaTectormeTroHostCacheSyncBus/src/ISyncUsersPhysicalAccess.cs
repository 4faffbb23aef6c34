/*
 * Contract with one operation that synchronizes users' physical access.
 */
namespace JalvaTec.tormeTro.Host.Cache.Sync.Business
{
    public interface ISyncUsersPhysicalAccess
    {
        void SyncUserPhysicalAccess();
    }
}
