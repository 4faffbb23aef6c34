/*
 * Host identity operations: registering, creating, updating and reading the token, recovering the
 * secret, clearing identity data, a working check and the API version.
 */
using JalvaTec.tormeTro.Host._360.Domain.VersionsModule;

namespace JalvaTec.tormeTro.Host._360.Domain.IdentityModule
{
    public interface IIdentityService
    {
        void RegisterHost();
        void CreateToken();
        void UpdateToken();
        string GetToken();
        void RecoverSecret();
        void ClearIdentityData();
        bool IsWorking();
        
        ApiVersion GetApiVersion();
    }
}
