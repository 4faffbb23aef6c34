/*
 * Registers a host from a unique key and a machine name. The returned HostSecret is then exchanged
 * for a token Identity through GenerateToken, and GetVersions lists version strings.
 */
using System.Collections.Generic;
using JalvaTec.tormeTro.Host._360.Domain.VersionsModule;

namespace JalvaTec.tormeTro.Host._360.Domain.IdentityModule
{
    public interface IIdentityApiService
    {
        HostSecret Register(string uniqueKey, string machineName);

        Identity GenerateToken(HostSecret hostSecret);

        List<string> GetVersions();
    }
}
