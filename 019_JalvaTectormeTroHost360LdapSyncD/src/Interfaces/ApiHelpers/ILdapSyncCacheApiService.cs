/*
 * Contract for domain-level calls: removing a domain by name and, given connection settings,
 * testing the connection, fetching the domain's distinguished names and searching accounts keyed
 * by string. The last three return Result values whose failure side is typed as System.Exception.
 */
using System.Collections.Generic;
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Entities;
using JalvaTec.tormeTro.Host.Domain.DomainConnectionSettingsModule;
using tormeTro.Host.Domain.ResultModule;

namespace JalvaTec.tormeTro.Host._360.LdapSync.Domain.Interfaces.ApiHelpers
{
    public interface ILdapSyncCacheApiService
    {
        void RemoveDomain(string domainName);
        Result<System.Exception, bool> TestConnection(DomainConnectionSettings domainConnectionSettings);
        Result<System.Exception, List<string>> FetchDomainDNs(DomainConnectionSettings domainConnectionSettings);
        Result<System.Exception, Dictionary<string, Account>> SearchAccountsByOuWithLdapDistinguishedNames(
            DomainConnectionSettings domainConnectionSettings);
    }
}
