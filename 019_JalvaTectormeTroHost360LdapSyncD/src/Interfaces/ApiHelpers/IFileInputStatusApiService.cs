/*
 * Service contract with a health check and a lookup of an enterprise by its key.
 */
namespace JalvaTec.tormeTro.Host._360.LdapSync.Domain.Interfaces.ApiHelpers
{
    public interface IFileInputStatusApiService
    {
        bool IsWorking();
        bool EnterpriseExists(string enterpriseKey);
    }
}
