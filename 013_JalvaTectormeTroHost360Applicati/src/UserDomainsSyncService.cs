/*
 * Mirrors the user domains published by portal 360 into the local database, for the API version
 * passed in or v1 by default. After fetching the domains with an identity token, it loads every
 * stored domain once and walks the server list in one unit of work. A domain whose PrimaryKeyDC is
 * not stored is added, and a matched one is overwritten and updated only when IsEqual reports a
 * difference. Every stored domain left unmatched is deleted in bulk before a single Commit. The
 * domain rules sync looks up domains stored here and throws when one is missing.
 */
using System;
using JalvaTec.tormeTro.Host._360.Domain.IdentityModule;
using JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule;
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserDomainsModule;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;
using System.Linq;
using JalvaTec.tormeTro.Host._360.Domain.VersionsModule;
using tormeTro.Host.Antares.Application.Interfaces;

namespace JalvaTec.tormeTro.Host._360.Application.Sync
{
    public class UserDomainsSyncService : IUserDomainsSyncService
    {
        private readonly IHost360UnitOfWorkFactory _host360UnitOfWorkFactory;
        private readonly IUserDomainsApiService _userDomainsApiService;
        private readonly IIdentityService _identityService;
        private readonly IAgentsSdkManager _agentSdkManager;

        private readonly Logger _logger;

        public UserDomainsSyncService(IHost360UnitOfWorkFactory host360UnitOfWorkFactory,
                                      IUserDomainsApiService userDomainsApiService,
                                      IIdentityService identityService,
                                      IAgentsSdkManager agentSdkManager)
        {
            _host360UnitOfWorkFactory = host360UnitOfWorkFactory;
            _userDomainsApiService = userDomainsApiService;
            _identityService = identityService;
            _agentSdkManager = agentSdkManager;
            _logger = Logger.GetLogger(LogType.Sync);
        }

        /// <summary>
        /// Marks UserDomains as the current step on syncInfo, then delegates with the same
        /// apiVersion.
        /// </summary>
        public void SynchronizeUserDomains(_360SyncExecutionInfo syncInfo, ApiVersion apiVersion = ApiVersion.v1)
        {
            syncInfo.ChangeCurrentStep(_360SyncStep.UserDomains);
            SynchronizeUserDomains(apiVersion);
        }

        public void SynchronizeUserDomains(ApiVersion apiVersion = ApiVersion.v1)
        {
            _agentSdkManager.LogInformation("Starting sync of portal 360 domains.");
            _logger.Info("Iniciando sincronia de domínios do portal 360.");

            _logger.Info("Buscando domínios no portal 360.");
            var token = _identityService.GetToken();
            var domainsOnServer = _userDomainsApiService.GetUserDomains(token, apiVersion);

            // Count() enumerates the fetched sequence once for logging; the loop below enumerates
            // it again.
            var totalDomainsOnServer = domainsOnServer.Count();
            _logger.InfoFormat("Domínios encontrados no servidor: {0}.", totalDomainsOnServer);
            _agentSdkManager.LogInformation($"Domains found on the server: {totalDomainsOnServer}.");

            using (var uow = _host360UnitOfWorkFactory.Create())
            {
                _logger.Info("Buscando domínios no banco de dados.");
                // Loaded as a list rather than queried per item, because it serves both for lookup
                // by PrimaryKeyDC and as the set of unmatched rows.
                var domainsInDb = uow.UserDomains
                                    .RetrieveAll()
                                    .ToList();
                _logger.InfoFormat("Domínios encontrados no banco de dados: {0}.", 
                                   domainsInDb.Count);

                foreach (var domainOnServer in domainsOnServer)
                {
                    _logger.InfoFormat("Buscando domínio ({0}) no banco de dados.", 
                                       domainOnServer.Name);
                    // Only the rows not yet matched in this run remain in the list being searched.
                    var domainOnDb = domainsInDb.FirstOrDefault(d => d.PrimaryKeyDC == domainOnServer.PrimaryKeyDC);
                    if (domainOnDb is null)
                    {
                        _logger.Info("Domínio não encontrado, adicionando no no banco de dados.");
                        uow.UserDomains.Add(domainOnServer);
                        continue;
                    }

                    _logger.Info("Domínio encontrado.");
                    // Equal domains are left alone, so an unchanged domain causes no update.
                    if (!domainOnServer.IsEqual(domainOnDb))
                    {
                        _logger.Info("Atualizando domínio no banco de dados.");

                        // Server values go onto the entity loaded from the database, which is then
                        // handed to Update.
                        domainOnServer.CopyTo(domainOnDb);
                        uow.UserDomains.Update(domainOnDb);
                    }
                    // Removing the match leaves in the list only stored domains that the server
                    // did not return.
                    domainsInDb.Remove(domainOnDb);
                }

                _logger.Info("Removendo domínios que não estão no servidor do banco de dados.");
                // Example: stored X and Y, server Y only. Y is checked and dropped from the list,
                // while X remains and is deleted. An empty server list deletes every stored
                // domain.
                uow.UserDomains.DeleteBulk(domainsInDb);
                uow.Commit();
            }

            _agentSdkManager.LogInformation("Domain sync process successfully performed.");
            _logger.Info("Processo de sincronia de domínios realizado com sucesso.");
        }
    }
}
