/*
 * Declares the host identity calls made against the data center. These check the cloud version,
 * then get, validate, update and remove a host key tied to an enterprise key. They also read
 * whether the host is disabled.
 */
namespace JalvaTec.tormeTro.Host.MPS.Domain.Interfaces.SyncDataCenter
{
    #region Using Directives

    using JalvaTec.tormeTro.Host.MPS.Domain.ParsedModels;
    using System.Collections.Generic;

    #endregion Using Directives

    public interface IValidationDataCenterService
    {
        #region Public Methods

        bool ValidateHostCloudMpsVersion();
        bool ValidateHostKey(string hostKey, string enterpriseKey);

        string GetHostKey(string strongName, string machineName, string enterpriseKey, List<PrintHostServerIpAddress> PrintHostServerIpAddresses);

        void UpdateHostInfo(string hostKey, string enterpriseKey, string strongName, string machineName, string operatingSystem, string hostVersion, List<PrintHostServerIpAddress> PrintHostServerIpAddresses);

        bool RemoveHostKey(string hostKey, string strongName, string enterpriseKey);

        /// <summary>
        /// The result's ShouldDisableHostServices applies a three-day grace period after the
        /// disabled date.
        /// </summary>
        HostDisabledInformation GetHostDisabledInformation(string hostKey);

        #endregion
    }
}
