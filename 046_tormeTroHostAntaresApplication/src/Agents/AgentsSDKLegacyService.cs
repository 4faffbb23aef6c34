/*
 * Supplies agent SDK settings from static parameter and settings stores, and fetches agent keys
 * from a remote API built from the given server address. GetUpdatedKeys compares the remote keys
 * with the JSON kept in the AntaresAgentKeys parameter and overwrites the stored copy when they
 * differ. It then sets AgentKeysHasBeenUpdated so the caller knows the SDK needs setting up again.
 */
using tormeTro.Host.Antares.Application.Interfaces;
using tormeTro.Host.Antares.Domain.Agents;
using tormeTro.Host.Antares.Domain.Interfaces;
using tormeTro.Host.Antares.Infra.Data.Api.AgentsModule;
using tormeTro.Host.Antares.Infra.Framework.ApiHelper;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Domain.Exceptions;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;
using System;

namespace tormeTro.Host.Antares.Application.Agents
{
    public class AgentsSdkLegacyService : IAgentsSdkService
    {
        private readonly IAgentsApiService _agentsApiService;
        private readonly Logger _logger;

        /// <summary>
        /// Only ever set to true here; nothing in this class clears it, so after one update it
        /// stays true for the life of the instance.
        /// </summary>
        public bool AgentKeysHasBeenUpdated { get; private set; }

        public AgentsSdkLegacyService(string serverAddress)
        {
            _agentsApiService = new AgentsApiService(new AgentsApi(serverAddress));
            _logger = Logger.GetLogger(LogType.Antares);
        }

        /// <summary>
        /// A missing or unparseable SmartAgentEnabled value counts as enabled; only a value that
        /// bool.TryParse reads as false turns the SDK off.
        /// </summary>
        public bool ShouldStartSdk()
        {
            var parameterValue = Parameters.Get("SmartAgentEnabled");
            if (bool.TryParse(parameterValue, out var result))
            {
                return result;
            }
            return true;
        }

        public AgentsConfiguration GetUpdatedKeys()
        {
            var enterpriseKey = Settings.MPSEnterpriseKey;
            if (!ValidateEnterpriseKey(enterpriseKey))
                throw new InvalidEnterpriseKeyException();

            var agentKeysParameterValue = Parameters.Get("AntaresAgentKeys");

            // The remote keys are fetched on every call, even when a stored copy exists, because
            // the comparison below needs them.
            var agentsConfigurationKeysFromDc = _agentsApiService.GetKeys(enterpriseKey);

            AgentsConfiguration agentsConfigurationKeysFromDb = null;

            if (!string.IsNullOrWhiteSpace(agentKeysParameterValue))
            {
                agentsConfigurationKeysFromDb = JsonHelper.Deserialize<AgentsConfiguration>(agentKeysParameterValue);
            }

            if (ShouldUpdateKeys(agentsConfigurationKeysFromDc, agentsConfigurationKeysFromDb))
            {
                _logger.Info("Atualizando chaves do agente.");
                agentKeysParameterValue = JsonHelper.Serialize(agentsConfigurationKeysFromDc);
                Parameters.Set("AntaresAgentKeys", agentKeysParameterValue);
                AgentKeysHasBeenUpdated = true;
            }

            // Returns what is now stored: the remote keys if they were just written, otherwise the
            // stored JSON parsed again.
            return JsonHelper.Deserialize<AgentsConfiguration>(agentKeysParameterValue);
        }

        /// <summary>
        /// True when nothing is stored or when either OrganizationId or TenantName differs. For
        /// example, a stored tenant "a" against a remote tenant "b" with equal ids triggers a
        /// rewrite.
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
