/*
 * Contract for a cache sync service that runs with no arguments.
 */
namespace JalvaTec.tormeTro.Host.Cache.Sync.Business.ManagerSync.Interfaces
{
    public interface ICacheSyncService
    {
        void ExecuteSync();
    }
}
