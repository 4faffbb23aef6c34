/*
 * Storage contract for domains: add, remove, fetch all, or fetch one by its name.
 */
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Entities;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host._360.LdapSync.Domain.Interfaces.Repositories
{
    public interface IDomainsRepository
    {
        void Add(DomainObject domain);
        void Remove(DomainObject domain);
        DomainObject Retrieve(string domainName);
        List<DomainObject> RetrieveAll();
    }
}
