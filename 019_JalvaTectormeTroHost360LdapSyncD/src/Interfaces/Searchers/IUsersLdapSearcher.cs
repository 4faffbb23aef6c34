/*
 * Searcher contract that returns users for given connection settings, takes the already
 * synchronized accounts and groups as inputs, and lists the base DNs reported with errors.
 */
using System.Collections.Generic;
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Entities;
using JalvaTec.tormeTro.Host.Domain.DomainConnectionSettingsModule;

namespace JalvaTec.tormeTro.Host._360.LdapSync.Domain.Interfaces.Searchers
{
    public interface IUsersLdapSearcher
    {
        List<User> SearchUsers(DomainConnectionSettings domainConnectionSettings,
            List<Account> synchronizedAccounts, List<Group> synchronizedGroups);

        List<string> GetBasesDNWithError();
    }
}
