/*
 * UserPermissionAccount repository contract with list queries by user, domain or both, entries
 * allowed to all or to one domain, and several removal methods.
 */
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces
{
    public interface IRepositorioUsersPermissionAccounts : IRepositorio<UserPermissionAccount>
    {
        List<UserPermissionAccount> RetrieveByUserId(int userId);
        List<UserPermissionAccount> RetrieveByDomainId(int domainId);
        List<UserPermissionAccount> RetrieveByUserIdAndDomaindId(int userId, int domainId);
        List<UserPermissionAccount> RetrieveAllowedToAll();
        List<UserPermissionAccount> RetrieveAllowedToDomain(int domainId);
        /// <summary>
        /// Overloads the inherited Retrieve(int) with a three-part key of user, domain and account
        /// ids.
        /// </summary>
        UserPermissionAccount Retrieve(int userId, int domainId, int accountId);
        void RemoveAll();
        void RemoveByAccountId(int userId);
        void RemoveByUserId(int userId);
        void RemoveByUsersPermissionAccountsId(int usersPermissionAccountsId);
    }
}
