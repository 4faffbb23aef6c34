/*
 * Sets up the agent's identity with the server and reports its host details. AuthAgent reads the
 * local auth settings file and reuses a stored token. With no token, it registers with the server
 * and writes the new token and module id to the file. On both paths the token and module id are
 * then put into the SDKConfigurator. UpdateAgent sends current host information and only logs the
 * outcome. Each async API call is run synchronously through AsyncHelper.RunSync.
 */
using dalvaLin.DesignPatterns.Results;
using torrelio.SharedKernel.Exceptions;
using dalvaLin.Agent.SDK.Agent;
using dalvaLin.Agent.SDK.Common.Base;
using dalvaLin.Agent.SDK.Common.Exceptions;
using dalvaLin.Agent.SDK.Common.Helpers;
using dalvaLin.Agent.SDK.Modules.Agent.Api.Options;
using dalvaLin.Agent.SDK.Modules.Agent.Models;
using dalvaLin.Agent.SDK.Services;
using dalvaLin.Agent.SDK.Setup;
using Newtonsoft.Json;

namespace dalvaLin.Agent.SDK.Modules.Agent.Services
{
    internal class AgentService
    {
        private readonly SDKConfigurator _configurator;
        private readonly SettingsFileService _fileService;
        private readonly ServerApi _serverApi;

        public AgentService(SDKConfigurator configurator, SettingsFileService fileService, ServerApi serverApi)
        {
            _configurator = configurator;
            _fileService = fileService;
            _serverApi = serverApi;

        }

        /// <summary>
        /// Returns the agent token, or the first failure met. isNew is true when a registration was
        /// attempted. It is false when the settings file could not be read.
        /// </summary>
        internal Result<BusinessException, string> AuthAgent(AgentSDKOptions options, out bool isNew)
        {
            var authLocalSettings = _fileService.ReadFromFile<SDKAgentAuthSettings>();
            if (authLocalSettings.IsFailure)
            {
                isNew = false;
                return authLocalSettings.Failure;
            }

            var settings = authLocalSettings.Success;
            // Null settings and a null token both count as new. An empty-string token counts as
            // existing and is reused.
            isNew = settings?.AgentToken == null;

            if (isNew)
            {
                var authAgent = AuthAgent(options);
                if (authAgent.IsFailure)
                {
                    return authAgent.Failure;
                }
                settings = authAgent.Success;
            }

            // Runs for both stored and newly registered settings, so a returned token always comes
            // with a configured token and module id.
            UpdateAuthSettings(settings);
            return settings.AgentToken;
        }

        /// <summary>
        /// Failures are logged and not returned, so the caller cannot tell whether the update
        /// reached the server.
        /// </summary>
        internal void UpdateAgent(AgentSDKOptions options)
        {
            var result = AsyncHelper.RunSync(() =>
            {
                var agent = _serverApi.Agent.BuildAgentInformations(options);
                return _serverApi.Agent.UpdateAgentInformations(agent);
            });
            if (!result.Success)
            {
                AgentSDK.Log.Error("Failed to update Agent informations (hardware data, version number, IP address) {@ApiErrors}",
                    result.Errors);
                return;
            }
            AgentSDK.Log.Debug("Agent informations updated successfully");
        }

        /// <summary>
        /// A rejected registration becomes an AgentAuthenticationException whose message holds the
        /// API errors as JSON. If the server accepts but the file write fails, that failure is
        /// returned and the configurator is left unset.
        /// </summary>
        private Result<BusinessException, SDKAgentAuthSettings> AuthAgent(AgentSDKOptions options)
        {
            var agentOptions = _serverApi.Auth.BuildAgentRegisterOptions(options);
            var result = AsyncHelper.RunSync(() => _serverApi.Auth.RegisterAgent(agentOptions));

            if (!result.Success)
            {
                AgentSDK.Log.Error("Agent authentication failed {@ApiErrors}", result.Errors);
                return new AgentAuthenticationException($"Agent authentication failed: " +
                                                      $"{JsonConvert.SerializeObject(result.Errors)}");
            }

            var authSettings = new SDKAgentAuthSettings
            {
                AgentToken = result.Data.AgentToken, ModuleId = result.Data.ModuleId
            };
            // Saving the new settings lets the next AuthAgent call read the token instead of
            // registering again.
            var resultFile = _fileService.CreateOrUpdateFile(authSettings);

            if (resultFile.IsFailure)
            {
                return resultFile.Failure;
            }

            AgentSDK.Log.Debug("Agent authenticated successfully");
            return authSettings;
        }

        private void UpdateAuthSettings(SDKAgentAuthSettings authLocalSettings)
        {
            _configurator.SetAgentToken(authLocalSettings.AgentToken);
            _configurator.SetModuleId(authLocalSettings.ModuleId);
        }
    }
}
