/*
 * UserPhysicalAccess repository contract adding lookup by user or by data string, and removal in
 * full, by user id, of sync entries by user id, or by card number.
 */
namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces
{
    public interface IRepositorioUserPhysicalAccess : IRepositorio<UserPhysicalAccess>
    {
        UserPhysicalAccess RetrieveByUser(int userId);
        void Remove();
        void RemoveByUserId(int userId);
        void RemoveSyncByUserId(int userId);
        void RemoveByCardNumber(string cardNumber);
        UserPhysicalAccess RetrieveByData(string data);
    }
}
