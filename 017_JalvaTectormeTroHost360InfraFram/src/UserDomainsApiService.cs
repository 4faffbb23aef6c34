/*
 * Fetches the user domains visible to an identity token from DomainsApi and converts each returned
 * item into a local UserDomain. GetUserDomains chooses between the V1 and V2 endpoints by the
 * requested ApiVersion. Both paths read only the ChangedItems of the response, keep the server
 * order and build a new list through a per-version mapper. The two mappers differ only in
 * IsDefault, which V2 reads from the server and V1 always sets to false.
 */
using System.Collections.Generic;
using System.Linq;

using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserDomainsModule;
using JalvaTec.tormeTro.Host._360.Domain.VersionsModule;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.DomainsModule;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.DomainsModule.V1.Models;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.DomainsModule.V2.Models;

using tormeTro360.Common.Sync.Domain.DomainsModule.Models;

using UserDomain = JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserDomainsModule.UserDomain;
using Logger = JalvaTec.tormeTro.Host.Infra.Framework.Logger;

namespace JalvaTec.tormeTro.Host._360.Infra.Framework._360ApiHelper
{
    public class UserDomainsApiService : IUserDomainsApiService
    {
        private readonly DomainsApi             _domainsApi;
        /// <summary>
        /// Uses the ServerConfiguration log type, the same category the settings service logs to.
        /// </summary>
        private readonly Logger.Logger _logger;

        public UserDomainsApiService(DomainsApi domainsApi)
        {
            _domainsApi = domainsApi;
            _logger     = Logger.Logger.GetLogger(Logger.LogType.ServerConfiguration);
        }

        /// <summary>
        /// Defaults to V1 when no version is given. The V2 path is taken whenever the flag test for
        /// v2 succeeds, so a value combining several version flags that include v2 also uses V2.
        /// </summary>
        public IEnumerable<UserDomain> GetUserDomains(string identityToken, ApiVersion apiVersion = ApiVersion.v1)
        {
            if (apiVersion.HasFlag(ApiVersion.v2))
            {
                return GetDomainsV2(identityToken);
            }

            return GetDomainsV1(identityToken);
        }

        private IEnumerable<UserDomain> GetDomainsV1(string identityToken)
        {
            _logger.Debug("Buscando domínios no portal 360 (V1).");
            var domains = _domainsApi.GetDomainsV1(identityToken);

            // ChangedItems is enumerated twice, once for the count in the log and once by the
            // loop; an empty set returns an empty list, not null.
            _logger.DebugFormat("Número de domínios encontrados no servidor: {0}.", domains.ChangedItems.Count());

            var userDomains = new List<UserDomain>();
            foreach (var model in domains.ChangedItems)
            {
                var userDomain = GetUserDomain(model);

                _logger.DebugFormat("Adicionando domínio ({0}) na lista de user domains.", userDomain.Name);
                userDomains.Add(userDomain);
            }

            _logger.Debug("Parse de domínios realizado com sucesso.");

            return userDomains;
        }

        private IEnumerable<UserDomain> GetDomainsV2(string identityToken)
        {
            _logger.Debug("Buscando domínios no portal 360.(V2)");
            var domains = _domainsApi.GetDomainsV2(identityToken);

            _logger.DebugFormat("Número de domínios encontrados no servidor: {0}.", domains.ChangedItems.Count());

            var userDomains = new List<UserDomain>();
            foreach (var model in domains.ChangedItems)
            {
                var userDomain = GetUserDomainV2(model);

                _logger.DebugFormat("Adicionando domínio ({0}) na lista de user domains.", userDomain.Name);
                userDomains.Add(userDomain);
            }

            _logger.Debug("Parse de domínios realizado com sucesso.");

            return userDomains;
        }

        /// <summary>
        /// IsSystemDomain is true only for DomainType.Application, and the server ID is stored as
        /// PrimaryKeyDC.
        /// </summary>
        private UserDomain GetUserDomain(IDomain domainModel)
        {
            _logger.DebugFormat("Fazendo parse do domínio ({0}).", domainModel.Name);
            _logger.DebugFormat("Domain PrimaryKeyDC: {0}", domainModel.ID);
            _logger.DebugFormat("Domain type: {0}", domainModel.Type.ToString());

            // V1 models carry no default flag, so every domain from the V1 endpoint is marked
            // non-default.
            UserDomain domain = new UserDomain
                                {
                                    PrimaryKeyDC   = domainModel.ID,
                                    Name           = domainModel.Name,
                                    IsSystemDomain = domainModel.Type == DomainType.Application,
                                    IsDefault = false
                                };

            return domain;
        }

        /// <summary>
        /// Same mapping as the V1 version but typed against the V2 IDomain, which adds IsDefault;
        /// the Application comparison still uses the common DomainType.
        /// </summary>
        private UserDomain GetUserDomainV2(tormeTro360.Common.Sync.Domain.DomainsModule.Models.V2.IDomain domainModel)
        {
            _logger.DebugFormat("Fazendo parse do domínio ({0}).", domainModel.Name);
            _logger.DebugFormat("Domain PrimaryKeyDC: {0}", domainModel.ID);
            _logger.DebugFormat("Domain type: {0}", domainModel.Type.ToString());
            _logger.DebugFormat("Domain IsDefault: {0}", domainModel.IsDefault);

            UserDomain domain = new UserDomain
                                {
                                    PrimaryKeyDC   = domainModel.ID,
                                    Name           = domainModel.Name,
                                    IsSystemDomain = domainModel.Type == DomainType.Application,
                                    IsDefault  = domainModel.IsDefault
                                };

            return domain;
        }
    }
}
