/*
 * User repository contract with single-user lookups by logon, email, credentials, secure card,
 * PIN, physical access card or local logon name, list queries by domain or filter, bulk inserts,
 * updates and removal. Some bulk inputs differ from the stored type: InsertAll takes
 * UsersCredentials and InsertAllbalanceUsers takes BalancesValues.
 */
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces
{
    public interface IRepositorioUser : IRepositorio<User>
    {
        User RetrieveByLogonName(string logonName);
        User RetrieveByEmail(string email);
        User RetrieveByUserCredential(string logon, string password, string domainName);
        User RetrieveBySecureCard(string secureCard, string securePin);
        User RetrieveByUserLogonAndDomainId(string logon, int domainId);
        User RetrieveByPhysicalAccess(string card);
        User RetrieveBySecurePin(string pin, string SecurePin);
        User RetrieveByPin(string pin);
        int RetrieveMaxId();
        User RetrieveByLocalLogonName(string localLogonName);
        /// <summary>
        /// Overload of RetrieveByLogonName that narrows the match by domain name as well.
        /// </summary>
        User RetrieveByLogonName(string logonName, string domainName);
        List<User> RetrieveByDomainName(string domainName);
        List<User> RetrieveByFilter(string filter);
        List<User> RetrieveByFilterAndDomainName(string filter, string domainName);
        List<User> RetrieveNotHaveBalances();
        List<User> RetrieveByDomainId(int domainId);
        void InsertAll(List<UsersCredentials> user);
        /// <summary>
        /// Two overloads: one pairs the balance values with a list of users, the other takes the
        /// balance values alone.
        /// </summary>
        void InsertAllbalanceUsers(List<BalancesValues> balancesValueses, List<User> users);
        void InsertAllbalanceUsers(List<BalancesValues> balancesValueses);
        void UpdateByLogonAndDomainId(User user);
        void UpdateUnlimitedQuota();
        void RemoveByUserId(int userId);
        new void RemoveAll();
    }
}
