/*
 * Contract for a quota balance sync that can run or RemoveAll.
 */
namespace JalvaTec.tormeTro.Host.Cache.Sync.Business.ManagerSync.QuotaSyncServices
{
    public interface IQuotasBalanceSyncService
    {
        void ExecuteSync();
        void RemoveAll();
    }
}
