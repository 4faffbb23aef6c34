/*
 * Contract for sending debits to the server, either for all users or for one user given by ID or
 * balance record.
 */
using JalvaTec.tormeTro.Host.Cache.Business;
namespace JalvaTec.tormeTro.Host.Cache.Sync.Business
{
    public interface ISyncQuotasDebits
    {
        void SendDebitsToServer();
        void SendDebitsToServerSingleUser(int objectid);
        void SendDebitsToServerSingleUser(SyncBalancesValues balance);
        void SendDebitsToServerSingleUser(UnsyncBalancesValues balance);
    }
}
