using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserDomainRulesModule;
using System.Linq;

namespace JalvaTec.tormeTro.Host._360.Application.UserDomainRules
{
    public class UserDomainRulesService : IUserDomainRulesService
    {
        private readonly IHost360UnitOfWorkFactory _host360UnitOfWorkFactory;

        public UserDomainRulesService(IHost360UnitOfWorkFactory host360UnitOfWorkFactory)
        {
            _host360UnitOfWorkFactory = host360UnitOfWorkFactory;
        }

        #region IUserDomainRulesService Members

        public string GetRuleDomainName(string domainName)
        {
            using (var uow = _host360UnitOfWorkFactory.Create())
            {
                // Se o domínio é um domínio de sistema, retorna o próprio domínio sem aplicar regra
                var userDomain = uow.UserDomains.RetrieveByName(domainName);
                // A system domain is returned unchanged and no rule is ever applied to it; a name
                // with no matching record falls through to rule matching.
                if (userDomain != null && userDomain.IsSystemDomain)
                {
                    return domainName;
                }

                // Rules are tested in ascending Priority order and the first match wins, so a
                // lower Priority value takes precedence when several rules match.
                var userDomainRules = uow.UserDomainRules.RetrieveAll().OrderBy(x => x.Priority);
                foreach (var userDomainRule in userDomainRules)
                {
                    if (userDomainRule.IsRuleMatch(domainName))
                    {
                        return userDomainRule.DomainName;
                    }
                }
            }

            // When no rule matches, the input name is returned unchanged.
            return domainName;
        }

        /// <summary>
        /// Aplica a lógica dos domínios enviando os domínios informados para evitar multiplas chamadas ao banco de dados.
        /// </summary>
        /// <param name="userDomainRules">Regras de domínios</param>
        /// <param name="userDomainsFromDb">Dominios de usuarios</param>
        /// <param name="domainName">Nome do dominio a ser filtrado</param>
        /// <returns>Dominio fnal a ser recebido</returns>
        public string GetRuleDomainName(System.Collections.Generic.List<UserDomainRule> userDomainRules,
                                        System.Collections.Generic.List<Domain.UsersModule.UserDomainsModule.UserDomain> userDomainsFromDb,
                                        string domainName)
        {
            // Se o domínio é um domínio de sistema, retorna o próprio domínio sem aplicar regra
            var userDomain = userDomainsFromDb.FirstOrDefault(ud => ud.Name.Equals(domainName, System.StringComparison.InvariantCultureIgnoreCase));
            // The lookup ignores case, so a stored name that differs from domainName only in
            // letter case is still treated as a system domain.
            if (userDomain != null && userDomain.IsSystemDomain)
            {
                return domainName;
            }

            // Unlike the overload that reads from the database, this one does not sort; the caller
            // must pass the rules already ordered by Priority, for example from RetrieveAll.
            foreach (var userDomainRule in userDomainRules)
            {
                if (userDomainRule.IsRuleMatch(domainName))
                {
                    return userDomainRule.DomainName;
                }
            }

            return domainName;
        }

        public System.Collections.Generic.IEnumerable<UserDomainRule> RetrieveAll()
        {
            using (var uow = _host360UnitOfWorkFactory.Create())
            {
                return uow.UserDomainRules.RetrieveAll().OrderBy(x => x.Priority).ToList();
            }
        }

        #endregion
    }
}
