/*
 * Fetches an enterprise's integration keys from the agents API and maps them into the domain
 * AgentsConfiguration. The public GetKeys calls the API, then hands the returned model to a
 * private overload that logs it and copies its fields.
 */
using tormeTro.Host.Antares.Domain.Agents;
using tormeTro.Host.Antares.Domain.Interfaces;
using tormeTro.Host.Antares.Infra.Data.Api.AgentsModule;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;

namespace tormeTro.Host.Antares.Infra.Framework.ApiHelper
{
    public class AgentsApiService : IAgentsApiService
    {
        private readonly AgentsApi _agentsApi;
        private readonly Logger _logger;

        public AgentsApiService(AgentsApi agentsApi)
        {
            _agentsApi = agentsApi;
            // The logger comes from the consolidated log through Logger.GetLogger, not from the
            // constructor.
            _logger = Logger.GetLogger(LogType.ConsolidatedLog);
        }

        public AgentsConfiguration GetKeys(string enterpriseKey)
        {
            _logger.Debug("Buscando chaves de integração com antares.");

            var agentsConfigurationModel = _agentsApi.GetKeys(enterpriseKey);
            // Overload resolution picks the private method because the argument is the API model
            // type, not a string.
            return GetKeys(agentsConfigurationModel);
        }

        private AgentsConfiguration GetKeys(Infra.Data.Api.AgentsModule.Models.AgentsConfigurationModel agentsConfigurationModel)
        {
            _logger.Info("Realizando parse das chaves de integração.");
            _logger.Debug($"{nameof(agentsConfigurationModel.Id)}: {agentsConfigurationModel.Id}");
            _logger.Debug($"TenantName: {agentsConfigurationModel.TenantName}");

            // The model's Id becomes OrganizationId. A null model would throw earlier, when its Id
            // is read for logging.
            return new AgentsConfiguration
            {
                OrganizationId = agentsConfigurationModel.Id,
                TenantName = agentsConfigurationModel.TenantName
            };
        }
    }
}
