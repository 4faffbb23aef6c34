/*
 * UserDomainGroup repository contract adding per-user listing, removal by user id or in full, and
 * bulk insertion of a list.
 */
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces
{
    public interface IRepositorioUserDomainGroup : IRepositorio<UserDomainGroup>
    {
        List<UserDomainGroup> RetrieveAllByUser(int userId);
        void Remove(int userId);
        new void RemoveAll();
        void InsertAll(List<UserDomainGroup> userDomainGroup);
    }
}
