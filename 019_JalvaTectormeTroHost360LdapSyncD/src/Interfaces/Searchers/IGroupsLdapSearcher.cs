/*
 * Searcher contract that returns groups for given connection settings and lists the base DNs
 * reported with errors.
 */
using System.Collections.Generic;
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Entities;
using JalvaTec.tormeTro.Host.Domain.DomainConnectionSettingsModule;

namespace JalvaTec.tormeTro.Host._360.LdapSync.Domain.Interfaces.Searchers
{
    public interface IGroupsLdapSearcher
    {
        List<Group> SearchGroups(DomainConnectionSettings domainConnectionSettings);
        List<string> GetBasesDNWithError();
    }
}
