/*
 * Fetches user domains from the API. The API version defaults to v1 when the caller omits it.
 */
using System.Collections.Generic;
using JalvaTec.tormeTro.Host._360.Domain.VersionsModule;

namespace JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserDomainsModule
{
    public interface IUserDomainsApiService
    {
        IEnumerable<UserDomain> GetUserDomains(string identityToken, ApiVersion apiVersion = ApiVersion.v1);
    }
}
