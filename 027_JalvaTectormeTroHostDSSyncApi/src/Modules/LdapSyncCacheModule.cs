/*
 * Exposes an HTTP API under the LDAP cache route for dropping a domain's cached objects, with or
 * without its stored connection settings, and for running connection operations on settings posted
 * as JSON. The constructor registers every route, and each handler delegates to one of the two
 * injected services. Handlers return either a plain 200 status or the service's own result, which
 * Nancy turns into the response.
 */
using JalvaTec.tormeTro.Host._360.LdapSync.Application.Interfaces;
using Nancy;
using JalvaTec.tormeTro.Host.Domain;
using JalvaTec.tormeTro.Host.DS.SyncApi.Utils;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;

namespace JalvaTec.tormeTro.Host.DS.SyncApi.Modules
{
    public class LdapSyncCacheModule : NancyModule
    {
        public LdapSyncCacheModule(IDomainObjectService domainObjectService, IDomainConnectionSettingsService domainConnectionSettingsService)
            : base("/JalvaTec/tormeTro/Host/Sync/LdapCache")
        {
            Delete("RemoveDomain/{domainName}", parameters =>
            {
                string domainName = parameters.domainName;

                // Cached objects are removed before the settings are looked up. If Retrieve or
                // Delete throws, the cache is already gone while the stored settings remain.
                domainObjectService.RemoveDomain(domainName);

                var domainConnectionSettings = domainConnectionSettingsService.Retrieve(domainName);
                domainConnectionSettingsService.Delete(domainConnectionSettings);

                return HttpStatusCode.OK;
            });

            // Does the same cache removal as RemoveDomain but keeps the domain's stored connection
            // settings.
            Delete("ClearDomainCache/{domainName}", parameters =>
            {
                string domainName = parameters.domainName;

                domainObjectService.RemoveDomain(domainName);

                return HttpStatusCode.OK;
            });

            Post("TestConnection", parameters =>
            {
                // The raw request body is parsed as JSON into connection settings. This route and
                // the two below act on these posted settings, not on any stored for the domain.
                var domainConnectionSettings = JsonHelper.Deserialize<Domain.DomainConnectionSettingsModule.DomainConnectionSettings>(Request.GetRawPostContent());
                return domainConnectionSettingsService.TestConnection(domainConnectionSettings);
            });

            //FetchDomainDNs
            Post("FetchDomainDNs", parameters =>
            {
                var domainConnectionSettings = JsonHelper.Deserialize<Domain.DomainConnectionSettingsModule.DomainConnectionSettings>(Request.GetRawPostContent());
                return domainConnectionSettingsService.FetchDomainDNs(domainConnectionSettings);
            });

            //SearchAccountsByOuWithLdapDistinguishedNames
            Post("SearchAccountsByOuWithLdapDistinguishedNames", parameters =>
            {
                var domainConnectionSettings = JsonHelper.Deserialize<Domain.DomainConnectionSettingsModule.DomainConnectionSettings>(Request.GetRawPostContent());
                return domainConnectionSettingsService.SearchAccountsByOuWithLdapDistinguishedNames(domainConnectionSettings);
            });

        }
    }
}
