/*
 * Manages this host's registration with the data center: creating, updating, validating and
 * removing its host key, and reading whether it has been disabled. Each key method packs its
 * arguments into a command object for PrintHostsApi and returns the API's answer. The version
 * check asks StatusApi instead. The class holds no state besides the two API clients.
 */
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.MPS.Domain.Interfaces.SyncDataCenter;
using JalvaTec.tormeTro.Host.MPS.Domain.ParsedModels;
using JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi;
using JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi.Commands;

namespace JalvaTec.tormeTro.Host.MPS.Infra.Framework.SyncHelper
{
    public class ValidationDataCenterService : IValidationDataCenterService
    {
        readonly PrintHostsApi _printHostsApi;
        readonly StatusApi _statusApi;

        public ValidationDataCenterService(PrintHostsApi printHostsApi, StatusApi statusApi)
        {
            _printHostsApi = printHostsApi;
            _statusApi = statusApi;
        }

        /// <summary>
        /// Sends the enterprise key, machine name, strong name and server IP list, and returns the
        /// key string the API produces.
        /// </summary>
        public string GetHostKey(string strongName, string machineName, string enterpriseKey, List<PrintHostServerIpAddress> PrintHostServerIpAddresses)
        {
            CreateHostKeyCommand createHostKeyCommand = new CreateHostKeyCommand()
            {
                EnterpriseKey = enterpriseKey,
                MachineName = machineName,
                StrongName = strongName,
                PrintHostServerIpAddresses = PrintHostServerIpAddresses
            };

            return _printHostsApi.CreateNewKey(createHostKeyCommand);
        }

        /// <summary>
        /// Reports the host's current details under an existing key; the operating system goes into
        /// the command's OperationalSystem field.
        /// </summary>
        public void UpdateHostInfo(string hostKey, string enterpriseKey, string strongName, string machineName, string operatingSystem, string hostVersion, List<PrintHostServerIpAddress> PrintHostServerIpAddresses)
        {
            var updateHostKeyCommand = new UpdateHostKeyCommand()
            {
                PrintHostKey = hostKey,
                EnterpriseKey = enterpriseKey,
                StrongName = strongName,
                MachineName = machineName,
                OperationalSystem = operatingSystem,
                PrintHostVersion = hostVersion,
                PrintHostServerIpAddresses = PrintHostServerIpAddresses
            };

            _printHostsApi.UpdateKey(updateHostKeyCommand);          
        }

        /// <summary>
        /// Returns StatusApi.IsWorking unchanged, and no version number is compared here.
        /// </summary>
        public bool ValidateHostCloudMpsVersion()
        {
            return _statusApi.IsWorking();
        }

        /// <summary>
        /// Validates without a strong name by calling the private overload with an empty string.
        /// </summary>
        public bool ValidateHostKey(string hostKey, string enterpriseKey)
        {
            return ValidateHostKey(hostKey, enterpriseKey, string.Empty);
        }

        /// <summary>
        /// The API's boolean result is returned unchanged.
        /// </summary>
        public bool RemoveHostKey(string hostKey, string strongName, string enterpriseKey)
        {
            var removeHostKeyCommand = new Data.DcApi.Commands.RemoveHostKeyCommand()
            {
                PrintHostKey = hostKey,
                EnterpriseKey = enterpriseKey,
                StrongName = strongName
            };

            return _printHostsApi.RemoveKey(removeHostKeyCommand);
        }

        /// <summary>
        /// Used by the public overload; the three values go into a ValidateKeyCommand and the API's
        /// boolean is returned unchanged.
        /// </summary>
        bool ValidateHostKey(string hostKey, string enterpriseKey, string strongName)
        {
            var validateKeyCommand = new ValidateKeyCommand()
            {
                PrintHostKey = hostKey,
                EnterpriseKey = enterpriseKey,
                StrongName = strongName
            };

            return _printHostsApi.ValidateKey(validateKeyCommand);
        }

        /// <summary>
        /// Copies the disabled flag and date from the API model into the domain type.
        /// </summary>
        public HostDisabledInformation GetHostDisabledInformation(string hostKey)
        {
            var hostDisabledModel = _printHostsApi.DisabledKey(hostKey);
            return new HostDisabledInformation()
            {
                IsDisabled = hostDisabledModel.IsDisabled,
                DisabledDate = hostDisabledModel.DisabledDate
            };
        }
    }
}
