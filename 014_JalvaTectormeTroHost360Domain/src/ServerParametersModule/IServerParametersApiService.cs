/*
 * Fetches server parameters from the remote API as a List, with an identity token passed on each
 * call.
 */
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host._360.Domain.ServerParametersModule
{
    public interface IServerParametersApiService
    {
        List<ServerParameter> GetServerParameters(string identityToken);
    }
}
