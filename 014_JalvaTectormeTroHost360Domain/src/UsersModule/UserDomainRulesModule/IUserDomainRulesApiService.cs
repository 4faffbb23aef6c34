/*
 * Fetches user domain rules from the API. The API version defaults to v2, whereas the user domains
 * API defaults to v1, so callers that omit it get different versions.
 */
using System.Collections.Generic;
using JalvaTec.tormeTro.Host._360.Domain.VersionsModule;

namespace JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserDomainRulesModule
{
    public interface IUserDomainRulesApiService
    {
        IEnumerable<UserDomainRule> GetUserDomainRules(string identityToken, ApiVersion apiVersion = ApiVersion.v2);
    }
}
