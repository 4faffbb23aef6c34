/*
 * Copies the integrated-logon domains and search users held as JSON in the settings into the local
 * cache, unless the new authentication mode is on. Domains go in first, each only when no domain
 * of that name is stored. Search users follow, and each may add its own domain and take that
 * domain's local id before being stored. The domain repository is therefore read back between
 * inserts.
 */
using System.Linq;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO;
using JalvaTec.tormeTro.Host.Cache.Business.Manager;
using JalvaTec.tormeTro.Host.Cache.Common.Log;
using Newtonsoft.Json;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business
{
    /// <summary>
    /// Sincronia os Objetos Relacionados ao Logon Integrado
    /// </summary>
    public class SyncIntegratedDomains
    {        
        /// <summary>
        /// Busca e sincroniza os Objetos Relacionados ao Logon Integrado
        /// </summary>
        public void GetSyncIntegratedDomains()
        {
            Logger.Debug(string.Format("Sincronia de Dominios Integrados- New Authentication = {0}", Settings.NewAuthentication));

            // With new authentication on, nothing is read or written, and the log line above still
            // records the flag.
            if (Settings.NewAuthentication)
                return;

            var list = JsonConvert.DeserializeObject<IntegratedDomains>(Settings.IntegratedDomains);
            Logger.Debug("Sincronia de Dominios Integrados");

            // When deserialization yields no object, nothing is stored.
            if(list == null)
                return;

            var repositorioAdoDomain = new RepositorioAdoDomain();
            // The name lookup inside the query runs lazily as each domain is reached, after the
            // inserts for earlier items, so a name repeated later in the list is looked up after
            // its first copy was inserted.
            if (list.Domains != null)
                foreach (var domain in list.Domains.Select(domain => new
                                                                     {
                                                                         domain,
                                                                         retrieveByName = repositorioAdoDomain.RetrieveByName(domain.Name)
                                                                     })
                                                    .Where(s => s.retrieveByName == null)
                                                    .Select(s => s.domain))
                {
                    Logger.Debug("Adicionando Dominios integrados", domain.Name);
                    repositorioAdoDomain.Insert(domain);
                }

            var repositorioAdoUserSearch = new RepositorioAdoUserSearch();
            // Each search user is skipped when a search user already exists for the local domain of
            // the same name, so at most one is added per local domain id.
            foreach (var userSearch in list.UserSearches)
            {
                var dominioModificado = repositorioAdoDomain.RetrieveByName(userSearch.Domain.Name);
                if(dominioModificado != null && repositorioAdoUserSearch.RetrieveByDomainId(dominioModificado.LocalDomainID) != null) 
                    continue;

                // The incoming domain object gets the stored local id, so the search user saved
                // below points at the existing row.
                if (dominioModificado != null)
                    userSearch.Domain.LocalDomainID = dominioModificado.LocalDomainID;
                else
                {
                    // A new domain has no local id until it is stored. Reading it back by name
                    // supplies the id the search user needs.
                    repositorioAdoDomain.Insert(userSearch.Domain);
                    dominioModificado = repositorioAdoDomain.RetrieveByName(userSearch.Domain.Name);
                    userSearch.Domain.LocalDomainID = dominioModificado.LocalDomainID;
                }

                // A second guard, on domain id and logon name together, stops a duplicate row for
                // that pair.
                if (repositorioAdoUserSearch.RetrieveByDomainIdAndLogonName(userSearch.Domain.LocalDomainID, userSearch.UserSearchLogon) == null)
                {
                    Logger.Debug("Adicionando Usuario de busca integrado",
                                 userSearch.UserSearchLogon);
                    repositorioAdoUserSearch.Insert(userSearch);
                }
            }
        }
    }
}
