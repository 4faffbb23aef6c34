/*
 * Searcher contract that, given connection settings, returns accounts or returns accounts keyed by
 * string from an OU search, and also lists the base DNs reported with errors.
 */
using System.Collections.Generic;
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Entities;
using JalvaTec.tormeTro.Host.Domain.DomainConnectionSettingsModule;

namespace JalvaTec.tormeTro.Host._360.LdapSync.Domain.Interfaces.Searchers
{
    public interface IAccountsLdapSearcher
    {
        List<Account> SearchAccounts(DomainConnectionSettings domainConnectionSettings);
        Dictionary<string, Account> SearchOUsWithLdapDistinguishedNames(
            DomainConnectionSettings domainConnectionSettings);
        List<string> GetBasesDNWithError();
    }
}
