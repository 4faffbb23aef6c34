/*
 * Contract for directory queries exposed alongside a read-only Connection. Each query takes a base
 * DN, a filter string and a SearchScope, and returns either a membership bool or a sequence of
 * User, Account or Group entities. Timeout, page size, size limit and the server-side and
 * criticality flags for paging and search controls are plain settable properties.
 */
using JalvaTec.tormeTro.Common.DirectoryHelper.Entities;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Common.DirectoryHelper.Contracts
{
    public interface ISearcher
    {
        IConnection Connection { get; }

        /// <summary>
        /// Keyed by the Parameters enum, so each value holds at most one string, and assigning the
        /// same key again replaces the earlier string.
        /// </summary>
        Dictionary<Parameters, string> CustomParameters { get; set; }

        int Timeout { get; set; }

        int PageSize { get; set; }

        int SizeLimit { get; set; }

        bool PageControlServerSide { get; set; }

        bool SearchOptionsControlIsCritical { get; set; }

        bool SearchOptionsControlServerSide { get; set; }

        bool PageControlIsCritical { get; set; }

        bool IsMemberOf(string baseDN, string filter, SearchScope searchScope);

        bool IsUserMemberOfAccount(string baseDN, string accountFilter, string userFilter, SearchScope searchScope);

        bool IsUserMemberOfGroup(string baseDN, string userFilter, string groupName, SearchScope searchScope);

        /// <summary>
        /// Every include flag defaults to false, so a call giving only baseDN, filter and scope
        /// asks for none of the extra data.
        /// </summary>
        IEnumerable<User> SearchUsers(string baseDN, string filter, SearchScope searchScope, bool includeAccounts = false, bool includePINs = false, bool includeSecurePINs = false, bool includePhysicalIdentifiers = false, bool includeAccountsCodes = false);

        /// <summary>
        /// Takes separate user and accounts filters; a call with one filter and a scope binds to
        /// the overload above, while two filters and a scope bind here.
        /// </summary>
        IEnumerable<User> SearchUsers(string baseDN, string userFilter, string accountsFilter, SearchScope searchScope, bool includeAccounts = false, bool searchAccountsByProperty = false, bool includeGroups = false, bool includeEmails = false, bool includePINs = false, bool includeSecurePINs = false, bool includePhysicalIdentifiers = false, bool includeAccountsCodes = false);

        IEnumerable<Account> SearchAccounts(string baseDN, string filter, SearchScope searchScope);

        IEnumerable<Account> SearchAccountsByUserProperty(string baseDN, string filter, SearchScope searchScope, bool includeCode);

        IEnumerable<Account> SearchAccountsWithUsers(string baseDN, string accountsFilter, string usersFilter, SearchScope searchScope);

        IEnumerable<Group> SearchGroups(string baseDN, string filter, SearchScope searchScope);

        IEnumerable<Group> SearchGroupsWithUsers(string baseDN, string groupsFilter, string usersFilter, SearchScope searchScope);
    }
}
