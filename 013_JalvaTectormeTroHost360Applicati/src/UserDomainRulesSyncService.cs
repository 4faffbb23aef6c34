/*
 * Mirrors the user domain rules published by portal 360 into the local database for a given API
 * version. Rules are fetched with an identity token, then matched by PrimaryKeyDC against every
 * stored rule inside a single unit of work. Unknown rules are added, differing ones are copied
 * over and updated, and stored rules absent from the portal are deleted in bulk before one Commit.
 * Each rule's domain must already be stored, looked up by DomainPrimaryKeyDC; a missing domain
 * aborts the run with a SynchronizationException before Commit is reached.
 */
using JalvaTec.tormeTro.Host._360.Domain.IdentityModule;
using JalvaTec.tormeTro.Host._360.Domain.Exceptions;
using JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule;
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserDomainRulesModule;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;
using System.Linq;
using JalvaTec.tormeTro.Host._360.Domain.VersionsModule;
using tormeTro.Host.Antares.Application.Interfaces;

namespace JalvaTec.tormeTro.Host._360.Application.Sync
{
    public class UserDomainRulesSyncService : IUserDomainRulesSyncService
    {
        private readonly IHost360UnitOfWorkFactory _host360UnitOfWorkFactory;
        private readonly IUserDomainRulesApiService _userDomainRulesApiService;
        private readonly IIdentityService _identityService;
        private readonly IAgentsSdkManager _agentSdkManager;

        private readonly Logger _logger;

        public UserDomainRulesSyncService(IHost360UnitOfWorkFactory host360UnitOfWorkFactory,
            IUserDomainRulesApiService userDomainRulesApiService,
            IIdentityService identityService,
            IAgentsSdkManager agentSdkManager)
        {
            _host360UnitOfWorkFactory = host360UnitOfWorkFactory;
            _userDomainRulesApiService = userDomainRulesApiService;
            _identityService = identityService;
            _agentSdkManager = agentSdkManager;
            _logger = Logger.GetLogger(LogType.Sync);
        }

        /// <summary>
        /// Marks UserDomainRules as the current step on syncInfo, then delegates. Unlike the
        /// domains service, apiVersion has no default here.
        /// </summary>
        public void SynchronizeUserDomainRules(_360SyncExecutionInfo syncInfo, ApiVersion apiVersion)
        {
            syncInfo.ChangeCurrentStep(_360SyncStep.UserDomainRules);
            SynchronizeUserDomainRules(apiVersion);
        }

        public void SynchronizeUserDomainRules(ApiVersion apiVersion)
        {
            _agentSdkManager.LogInformation("Starting sync of portal 360 domain rules.");
            _logger.Info("Iniciando sincronia das regras de domínio do portal 360.");

            _logger.Info("Buscando regras de domínio no portal 360.");
            var token = _identityService.GetToken();
            var domainRulesOnServer = _userDomainRulesApiService.GetUserDomainRules(token, apiVersion);

            // Count() enumerates the returned sequence, and the foreach below enumerates it again.
            var totalDomainRulesOnServer = domainRulesOnServer.Count();
            _logger.Info($"Regras de domínio encontradas no servidor: {totalDomainRulesOnServer}.");
            _agentSdkManager.LogInformation($"Domain rules found on the server: {totalDomainRulesOnServer}.");

            using (var uow = _host360UnitOfWorkFactory.Create())
            {
                _logger.Info("Buscando regras de domínio no banco de dados.");
                // Materialised into a list because it doubles as the set of stored rules still
                // unmatched; each matched rule is removed from it.
                var domainRulesInDb = uow.UserDomainRules
                    .RetrieveAll()
                    .ToList();

                _logger.Info($"Regras de domínio encontrados no banco de dados: {domainRulesInDb.Count}.");

                foreach (var domainRuleOnServer in domainRulesOnServer)
                {
                    _logger.Info($"Buscando domínio ({domainRuleOnServer.DomainPrimaryKeyDC}) no banco de dados.");
                    // The domain check runs before the rule lookup, so even a rule that is already
                    // stored and unchanged needs its domain present.
                    var domain = uow.UserDomains.RetrieveByPrimaryKeyDC(domainRuleOnServer.DomainPrimaryKeyDC);
                    if (domain is null)
                    {
                        _logger.Info($"Domínio da regra ({domainRuleOnServer.Rule}) não sincronizado.");
                        _logger.Debug($"Domínio {domainRuleOnServer.DomainName} - PkDC:{domainRuleOnServer.DomainPrimaryKeyDC}.");
                        // Thrown from inside the loop, so additions and updates made for earlier
                        // rules in this run do not reach Commit.
                        throw new SynchronizationException("Domain is not synchronized.");
                    }

                    _logger.Info($"Buscando regra de domínio ({domainRuleOnServer.Rule}) no banco de dados.");
                    // Matching uses PrimaryKeyDC against the in-memory list, not a database query,
                    // so it sees only stored rules not yet matched in this run.
                    var companyOnDb = domainRulesInDb.FirstOrDefault(d => d.PrimaryKeyDC == domainRuleOnServer.PrimaryKeyDC);
                    if (companyOnDb is null)
                    {
                        _logger.Info("Regra de domínio não encontrada, adicionando no banco de dados.");
                        uow.UserDomainRules.Add(domainRuleOnServer);
                        continue;
                    }
                    
                    _logger.Info("Regra de domínio encontrada.");
                    if (!domainRuleOnServer.IsEqual(companyOnDb))
                    {
                        _logger.Info("Atualizando domínio no banco de dados.");
                        // Server values are copied onto the entity loaded from the database, and
                        // that entity is the one passed to Update.
                        domainRuleOnServer.CopyTo(companyOnDb);
                        uow.UserDomainRules.Update(companyOnDb);
                    }
                    // Example: stored A and B, server B and C. C is added; B is updated if it
                    // differs and is dropped from the list; A is left in the list and deleted
                    // below.
                    domainRulesInDb.Remove(companyOnDb);
                }

                _logger.Info("Removendo domínios que não estão no servidor do banco de dados.");
                // Whatever remains in the list matched no server rule, so an empty server list
                // deletes every stored rule.
                uow.UserDomainRules.DeleteBulk(domainRulesInDb);

                uow.Commit();
            }

            _agentSdkManager.LogInformation("Domain rules sync process successfully performed.");
            _logger.Info("Processo de sincronia das regras de domínio realizado com sucesso.");
        }
    }
}
