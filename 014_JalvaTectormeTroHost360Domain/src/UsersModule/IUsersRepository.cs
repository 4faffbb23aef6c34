/*
 * Local user store with lookups by PrimaryKeyDC, mail, logon name, logon name plus domain, PIN,
 * domain and name fragments, plus bulk add, update and delete. The two include flags on
 * RetrieveAll and RetrieveManyByPrimaryKeyDC default to false, so a caller that needs physical
 * identifiers or selectable accounts on the returned users must set them to true.
 */
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host._360.Domain.UsersModule
{
    public interface IUsersRepository
    {
        IEnumerable<User> RetrieveAll(bool includePhysicalIdentifiers = false,
            bool includeSelectableAccounts = false);

        IEnumerable<User> RetrieveManyByPrimaryKeyDC(List<int> primaryKeyDCsToRetrieve,
            bool includePhysicalIdentifiers = false,
            bool includeSelectableAccounts = false);

        IEnumerable<User> RetrieveByDomainName(string domainName);
        /// <summary>
        /// Matches a fragment against either the logon name or the full name. The AndDomain variant
        /// below runs the same search restricted to one domain name.
        /// </summary>
        IEnumerable<User> RetrieveByLogonNameOrFullNameContains(string partOfName);

        IEnumerable<User> RetrieveByLogonNameOrFullNameContainsAndDomain(string partOfName,
            string domainName);


        /// <summary>
        /// Single-user lookups return one User, while the list lookups above return sequences.
        /// Callers should check the single result before using it.
        /// </summary>
        User RetrieveByPrimaryKeyDC(int primaryKeyDC);

        User RetrieveByMail(string userMail);
        User RetrieveByLogonName(string logonName);
        User RetrieveByLogonNameAndDomain(string logonName, string domainName);
        User RetrieveByPin(string pinCode);
        void DeleteBulk(List<User> usersToDelete);
        void DeleteAll();
        void UpdateBulk(List<User> usersToUpdate);
        void AddBulk(List<User> usersToAdd);
        void Add(User user);
        IEnumerable<User> RetrieveUsersWithPhysicalIdentifiers();
    }
}
