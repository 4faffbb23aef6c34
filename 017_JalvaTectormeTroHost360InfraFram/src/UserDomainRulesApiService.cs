/*
 * Fetches the user domain rules from the 360 portal and maps each into a domain UserDomainRule,
 * but only for callers whose ApiVersion carries the v2 flag. GetUserDomainRules performs the
 * version check, the single API call and the loop, while GetUserDomainRule copies the fields of
 * one rule.
 */
using System;
using System.Linq;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserDomainRulesModule;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.DomainRulesModule;
using System.Collections.Generic;
using tormeTro360.Common.Sync.Domain.DomainsModule.Models.V2;
using JalvaTec.tormeTro.Host._360.Domain.VersionsModule;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;

namespace JalvaTec.tormeTro.Host._360.Infra.Framework._360ApiHelper
{
    public class UserDomainRulesApiService : IUserDomainRulesApiService
    {
        private readonly DomainRulesApi _domainRulesApi;
        private readonly Logger _logger;

        public UserDomainRulesApiService(DomainRulesApi domainRulesApi)
        {
            _domainRulesApi = domainRulesApi;
            _logger = Logger.GetLogger(LogType.Host360);
        }

        /// <summary>
        /// Defaults to v2. Without the v2 flag, for example with a v1 value, the method logs an
        /// info message and returns an empty list without contacting the portal. Any value that
        /// includes v2, even alongside other flags, passes the check.
        /// </summary>
        public IEnumerable<UserDomainRule> GetUserDomainRules(string identityToken, ApiVersion apiVersion = ApiVersion.v2)
        {
            if (!apiVersion.HasFlag(ApiVersion.v2))
            {
                _logger.Info("Chamada disponivel apenas na versão 2 da api do sync-host.");
                return new List<UserDomainRule>();
            }

            _logger.Debug("Buscando regras de domínio no portal 360.");

            var domainRules = _domainRulesApi.GetDomainRules(identityToken);

            _logger.Debug($"Número de regras de domínio encontradas no servidor: {domainRules.ChangedItems.Count()}.");

            var userDomainRules = new List<UserDomainRule>();

            // Rules are added in the order ChangedItems yields them; Priority is copied but not
            // used to sort them.
            foreach (var domainRule in domainRules.ChangedItems)
            {
                var userDomainRule = GetUserDomainRule(domainRule);

                _logger.Debug("Adicionando regra de domínio (" + userDomainRule.Rule + ") na lista de user domain rules.");

                userDomainRules.Add(userDomainRule);
            }

            _logger.Debug("Parse das regras de domínio realizado com sucesso.");

            return userDomainRules;
        }

        /// <summary>
        /// ID and DomainID become the PrimaryKeyDC and DomainPrimaryKeyDC keys, while Rule,
        /// Priority and DomainName are copied unchanged.
        /// </summary>
        private UserDomainRule GetUserDomainRule(IDomainRule domainRuleModel)
        {
            _logger.Debug("Fazendo parse da regra de domínio (" + domainRuleModel.Rule + ").");
            _logger.Debug($"DomainRule PrimaryKeyDC: {domainRuleModel.ID}");
            _logger.Debug($"DomainRule Priority: {domainRuleModel.Priority}");
            _logger.Debug($"DomainRule Domain PrimaryKeyDC: {domainRuleModel.DomainID}");
            _logger.Debug("DomainRule Domain Name: " + domainRuleModel.DomainName);

            return new UserDomainRule
            {
                PrimaryKeyDC = domainRuleModel.ID,
                Rule = domainRuleModel.Rule,
                Priority = domainRuleModel.Priority,
                DomainPrimaryKeyDC = domainRuleModel.DomainID,
                DomainName = domainRuleModel.DomainName
            };
        }
    }
}
