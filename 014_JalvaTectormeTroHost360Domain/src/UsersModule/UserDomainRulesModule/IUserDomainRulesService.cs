/*
 * Resolves a domain name to the name given by its rule. The longer overload takes rules and
 * database domains as lists, so a caller can resolve many names against one loaded set.
 */
using System.Collections.Generic;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserDomainsModule;

namespace JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserDomainRulesModule
{
    public interface IUserDomainRulesService
    {
        string GetRuleDomainName(string domainName);
        string GetRuleDomainName(List<UserDomainRule> userDomainRules, List<UserDomain> userDomainsFromDb, string domainName);
        IEnumerable<UserDomainRule> RetrieveAll();
    }
}
