/*
 * Passes status checks straight to the files input status controller API: whether the service is
 * working, and whether an enterprise with the given key exists. Nothing is logged, mapped or
 * caught here, so any exception from the API reaches the caller unchanged.
 */
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api;
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Interfaces.ApiHelpers;

namespace JalvaTec.tormeTro.Host._360.Infra.Framework._360ApiHelper
{
    public class FileInputStatusApiService : IFileInputStatusApiService
    {
        private readonly FilesInputStatusControllerApi _statusFileInputsApi;

        public FileInputStatusApiService(FilesInputStatusControllerApi statusFileInputsApi)
        {
            _statusFileInputsApi = statusFileInputsApi;
        }

        public bool IsWorking()
        {
            return _statusFileInputsApi.IsWorking();
        }

        public bool EnterpriseExists(string enterpriseKey)
        {
            return _statusFileInputsApi.EnterpriseExists(enterpriseKey);
        }
    }
}
