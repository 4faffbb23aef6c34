/*
 * Follows the same key-sync steps as the legacy service, but with injected dependencies: the
 * enterprise key comes from server settings, and parameters are read and saved through units of
 * work from the factory. GetUpdatedKeys fetches the remote keys and compares them with the
 * AntaresAgentKeys parameter. When they differ, it saves the new JSON in its own committed unit of
 * work and then sets AgentKeysHasBeenUpdated for the caller.
 */
using tormeTro.Host.Antares.Application.Interfaces;
using tormeTro.Host.Antares.Domain.Agents;
using tormeTro.Host.Antares.Domain.Interfaces;
using JalvaTec.tormeTro.Host.Application.Helpers;
using JalvaTec.tormeTro.Host.Application.Interfaces;
using JalvaTec.tormeTro.Host.Domain.Exceptions;
using JalvaTec.tormeTro.Host.Domain.Interfaces.Repositories;
using JalvaTec.tormeTro.Host.Domain.ParametersModule;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;
using System;

namespace tormeTro.Host.Antares.Application.Agents
{
    public class AgentsSdkService : IAgentsSdkService
    {
        private readonly IAgentsApiService _agentsApiService;
        private readonly IServerConfigurationService _serverConfigurationService;
        private readonly IHostUnitOfWorkFactory _hostUnitOfWorkFactory;
        private readonly Logger _logger;

        public bool AgentKeysHasBeenUpdated { get; private set; }

        public AgentsSdkService(IHostUnitOfWorkFactory hostUnitOfWorkFactory, IAgentsApiService agentsApiService, IServerConfigurationService serverConfigurationService)
        {
            _hostUnitOfWorkFactory = hostUnitOfWorkFactory;
            _serverConfigurationService = serverConfigurationService;
            _agentsApiService = agentsApiService;
            _logger = Logger.GetLogger(LogType.Antares);
        }

        public bool ShouldStartSdk()
        {
            // An absent or unparseable value defaults to true, so the SDK starts unless the
            // parameter parses to false.
            var parameterValue = _hostUnitOfWorkFactory.Create().Parameters.Retrieve(ParameterType.SmartAgentEnabled).ParameterValue;

            if (bool.TryParse(parameterValue, out var result))
            {
                return result;
            }
            return true;
        }

        public AgentsConfiguration GetUpdatedKeys()
        {
            // A null or blank EnterpriseKeyMPS stops here with InvalidEnterpriseKeyException,
            // before any remote call is made.
            var enterpriseKey = _serverConfigurationService.GetServerSettings().EnterpriseKeyMPS;
            if (!ValidateEnterpriseKey(enterpriseKey))
                throw new InvalidEnterpriseKeyException();

            var agentsConfigurationKeysFromDc = _agentsApiService.GetKeys(enterpriseKey);
            // The retrieved parameter object is kept so that the same instance can be changed and
            // saved below.
            var agentKeysParameter = _hostUnitOfWorkFactory.Create().Parameters.Retrieve(ParameterType.AntaresAgentKeys);

            AgentsConfiguration agentsConfigurationKeysFromDb = null;

            if (!string.IsNullOrWhiteSpace(agentKeysParameter.ParameterValue))
            {
                agentsConfigurationKeysFromDb = JsonHelper.Deserialize<AgentsConfiguration>(agentKeysParameter.ParameterValue);
            }

            if (ShouldUpdateKeys(agentsConfigurationKeysFromDc, agentsConfigurationKeysFromDb))
            {
                _logger.Info("Atualizando chaves do agente.");
                // The new JSON is written onto the retrieved object first, so the return below
                // reads the updated value without another lookup.
                agentKeysParameter.ParameterValue = JsonHelper.Serialize(agentsConfigurationKeysFromDc);
                // The write runs in its own unit of work, and Commit is called before the using
                // block disposes it.
                using (var host = _hostUnitOfWorkFactory.Create())
                {
                    host.Parameters.Save(agentKeysParameter);
                    host.Commit();
                }
                // Set only after the commit returns, so if the save throws, the flag is left
                // unchanged and the exception reaches the caller.
                AgentKeysHasBeenUpdated = true;
            }

            return JsonHelper.Deserialize<AgentsConfiguration>(agentKeysParameter.ParameterValue);
        }

        /// <summary>
        /// True when no keys are stored or when either OrganizationId or TenantName differs from
        /// the remote copy.
        /// </summary>
        private bool ShouldUpdateKeys(AgentsConfiguration agentsConfigurationKeysFromDc, AgentsConfiguration agentsConfigurationKeysFromDb)
        {
            return agentsConfigurationKeysFromDb == null || (!agentsConfigurationKeysFromDb.OrganizationId.Equals(agentsConfigurationKeysFromDc.OrganizationId) ||
                                                               !agentsConfigurationKeysFromDb.TenantName.Equals(agentsConfigurationKeysFromDc.TenantName));
        }

        private bool ValidateEnterpriseKey(string enterpriseKey)
        {
            if (string.IsNullOrWhiteSpace(enterpriseKey))
            {
                _logger.Info("EnterpriseKey não localizada.");
                return false;
            }
            return true;
        }
    }
}
