/*
 * Answers status questions about the remote file input service for one enterprise key, and decides
 * whether domain synchronization may run based on a shared Settings flag.
 */
using JalvaTec.tormeTro.Host._360.LdapSync.Application.Interfaces;
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Interfaces.ApiHelpers;
using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host._360.LdapSync.Application
{
    public class DataCenterStatusService : IDataCenterStatusService
    {
        private string _enterpriseKey;
        private readonly IFileInputStatusApiService _fileInputStatusApiService;

        public DataCenterStatusService(string enterpriseKey, IFileInputStatusApiService fileInputStatusApiService)
        {
            _enterpriseKey = enterpriseKey;
            _fileInputStatusApiService = fileInputStatusApiService;
        }

        public bool EnterpriseExists()
        {
            return _fileInputStatusApiService.EnterpriseExists(_enterpriseKey);
        }

        public bool IsWorking()
        {
            return _fileInputStatusApiService.IsWorking();
        }

        /// <summary>
        /// While DisableDomainSync is set, sync stays off until the service reports it is working.
        /// At that point the flag is cleared for every later caller and true is returned.
        /// </summary>
        public bool IsDomainSyncEnabled()
        {
            if (Settings.DisableDomainSync)
            {
                if (IsWorking())
                {
                    Settings.DisableDomainSync = false;
                }
                else
                {
                    return false;
                }
            }
            return true;
        }
    }
}
