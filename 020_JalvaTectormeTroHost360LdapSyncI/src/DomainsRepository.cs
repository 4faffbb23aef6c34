/*
 * Keeps domain records in the cache database through the context supplied by the ambient locator.
 * Add and Remove only stage changes in that context and nothing here saves them, so committing is
 * left to whoever owns the scope. Retrieve matches a domain name ignoring case and returns the
 * first match, or null when no domain matches.
 */
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Entities;
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Interfaces.Repositories;
using JalvaTec.tormeTro.Host._360.LdapSync.Infra.Data.EF.Common;
using JalvaTec.tormeTro.Host.Infra.EFManager;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.tormeTro.Host._360.LdapSync.Infra.Data.EF
{
    public class DomainsRepository : IDomainsRepository
    {
        private readonly IAmbientDbContextLocator _ambientDbContextLocator;

        private LdapSyncCacheContext DBContext { get { return _ambientDbContextLocator.Get<LdapSyncCacheContext>(); } }

        public DomainsRepository(IAmbientDbContextLocator ambientDbContextLocator)
        {
            _ambientDbContextLocator = ambientDbContextLocator;
        }

        public void Add(DomainObject domain)
        {
            DBContext.Domains.Add(domain);
        }

        public void Remove(DomainObject domain)
        {
            DBContext.Domains.Remove(domain);
        }

        public DomainObject Retrieve(string domainName)
        {
            return DBContext.Domains.Where<DomainObject>(domain => domain.Name.Equals(domainName, System.StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();
        }

        public List<DomainObject> RetrieveAll()
        {
            return DBContext.Domains.ToList();
        }
    }
}
