using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO;
using Newtonsoft.Json;

namespace JalvaTec.tormeTro.Host.Cache.Business.Manager
{
    /// <summary>
    /// Adds, changes and removes the domains integrated at this host (a domain with the account
    /// that searches its directory) and keeps a copy of them in the host setting
    /// IntegratedDomains after every change.
    /// </summary>
    public class DomainManager
    {
        private readonly RepositorioAdoDomain _domains = new RepositorioAdoDomain();
        private readonly RepositorioAdoUserSearch _userSearches = new RepositorioAdoUserSearch();

        /// <summary>
        /// Every domain of the cache.
        /// </summary>
        public List<Domain> GetDomains()
        {
            return _domains.RetrieveAll();
        }

        /// <summary>
        /// The search account of the domain; null when the domain has none.
        /// </summary>
        public UserSearch GetDomainUserSerch(Domain domain)
        {
            return _userSearches.RetrieveByDomainId(domain.LocalDomainID);
        }

        /// <summary>
        /// Inserts the domain and its search account. A domain added here with no id from the
        /// server (DomainID 0) gets LocalDomainID + 100000 from UpdateByName.
        /// </summary>
        public void AddDomain(Domain domain, UserSearch userSearch)
        {
            _domains.Insert(domain);

            Domain inserted = _domains.RetrieveByName(domain.Name);
            _domains.UpdateByName(inserted);

            domain.LocalDomainID = inserted.LocalDomainID;
            userSearch.Domain = domain;
            _userSearches.Insert(userSearch);

            UpDateIntegratedDomains();
        }

        /// <summary>
        /// Saves the domain's settings and its search account.
        /// </summary>
        public void ChangeDomain(Domain domain, UserSearch userSearch)
        {
            _domains.Update(domain);

            userSearch.Domain = domain;
            _userSearches.Update(userSearch);

            UpDateIntegratedDomains();
        }

        /// <summary>
        /// Removes the domain and its search account.
        /// </summary>
        public void RemoveDomain(Domain domain, UserSearch userSearch)
        {
            if (userSearch != null)
                _userSearches.Remove(userSearch.Domain.LocalDomainID);
            _domains.Remove(domain.DomainID);

            UpDateIntegratedDomains();
        }

        /// <summary>
        /// Writes the integrated domains of the cache (the domains that have a search account)
        /// to the host setting, from where SyncIntegratedDomains puts back what a cleaning lost.
        /// </summary>
        public void UpDateIntegratedDomains()
        {
            var integratedDomains = new IntegratedDomains();

            integratedDomains.UserSearches = _userSearches.RetrieveAll();
            integratedDomains.Domains = integratedDomains.UserSearches.Select(userSearch => userSearch.Domain).ToList();

            Host.Business.Settings.IntegratedDomains = JsonConvert.SerializeObject(integratedDomains);
        }
    }
}
