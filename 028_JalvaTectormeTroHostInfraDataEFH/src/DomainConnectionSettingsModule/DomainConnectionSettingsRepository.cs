/*
 * Repository for domain connection settings that works on whatever HostContext the ambient locator
 * supplies at each call. Add, Update and Delete only change the context's tracking state, so
 * nothing is written until the surrounding unit of work saves.
 */
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host.Domain.DomainConnectionSettingsModule;
using JalvaTec.tormeTro.Host.Domain.Interfaces.Repositories;
using JalvaTec.tormeTro.Host.Infra.Data.EF.HostContextModule.Common;
using JalvaTec.tormeTro.Host.Infra.EFManager;

namespace JalvaTec.tormeTro.Host.Infra.Data.EF.HostContextModule.DomainConnectionSettingsModule
{
    public class DomainConnectionSettingsRepository : IDomainConnectionSettingsRepository
    {
        private readonly IAmbientDbContextLocator _ambientDbContextLocator;

        /// <summary>
        /// The context is resolved anew on every access rather than cached, so each method uses the
        /// context that is current at call time.
        /// </summary>
        private HostContext DBContext
        {
            get
            {
                return this._ambientDbContextLocator.Get<HostContext>();
            }
        }

        public DomainConnectionSettingsRepository(IAmbientDbContextLocator ambientDbContextLocator)
        {
            this._ambientDbContextLocator = ambientDbContextLocator;
        }

        /// <summary>
        /// The returned ID is the value the object carries now; Add only marks the object for
        /// insert, and nothing is written to the database before save.
        /// </summary>
        public int Add(DomainConnectionSettings obj)
        {
            DBContext.DomainsConnectionSettings.Add(obj);
            return obj.DomainConnectionSettingsID;
        }

        public void Delete(DomainConnectionSettings obj)
        {
            // Attach lets a detached instance be removed; EF raises an error if another instance
            // with the same key is already tracked.
            DBContext.DomainsConnectionSettings.Attach(obj);
            DBContext.DomainsConnectionSettings.Remove(obj);
        }

        public DomainConnectionSettings Retrieve(string domainName)
        {
            return DBContext.DomainsConnectionSettings.Where(domain => domain.DomainName.Equals(domainName, System.StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();
        }

        /// <summary>
        /// The query is returned unexecuted, so it runs only when enumerated and must be enumerated
        /// while the context is still alive; untracked results are not saved if edited.
        /// </summary>
        public IEnumerable<DomainConnectionSettings> RetrieveAll(bool trackEntities = false)
        {
            if (!trackEntities)
            {
                return this.DBContext.DomainsConnectionSettings
                    .AsNoTracking();
            }

            return this.DBContext.DomainsConnectionSettings;
        }

        public bool ExistConnectionType(LdapConnectionType ldapConnectionType)
        {
            return DBContext.DomainsConnectionSettings.Where(domain => domain.LdapConnectionType == ldapConnectionType).Any();
        }

        public void Update(DomainConnectionSettings obj)
        {
            // Marking the entry Modified attaches a detached object and flags every mapped
            // property, so all columns are written on save.
            DBContext.Entry(obj).State = System.Data.Entity.EntityState.Modified;
        }
    }
}
