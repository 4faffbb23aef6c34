/*
 * Refreshes the agent's remote settings. It first resolves the endpoint addresses, updating the
 * SDK API base URI and rebuilding the HTTP log sink if the logs URI has changed. It then fetches
 * the settings, attaches the endpoints, saves the result to the settings file and applies the log
 * switches. Each step returns a failure Result that ends the chain, so nothing is saved unless
 * both server calls succeed. An agent marked as removed still has its settings saved and its log
 * configuration applied, then raises AgentWasRemoved and is reported as a failure.
 */
using System;
using System.Net.Http;
using dalvaLin.Agent.SDK.Agent;
using dalvaLin.Agent.SDK.Common;
using dalvaLin.Agent.SDK.Common.Exceptions;
using dalvaLin.Agent.SDK.Common.Helpers;
using dalvaLin.Agent.SDK.Modules.Agent.Api;
using dalvaLin.Agent.SDK.Modules.Agent.Api.Contracts.Commands;
using dalvaLin.Agent.SDK.Modules.Agent.Api.Contracts.Responses;
using dalvaLin.Agent.SDK.Modules.Endpoints;
using dalvaLin.Agent.SDK.Modules.Logs;
using dalvaLin.Agent.SDK.Services;
using dalvaLin.Agent.SDK.Setup;
using dalvaLin.DesignPatterns.Results;
using torrelio.SharedKernel.Exceptions;
using Model_LoggingLevelEnum = dalvaLin.Agent.SDK.Modules.Logs.Model.LoggingLevelEnum;
using Unit = dalvaLin.DesignPatterns.Results.Unit;

namespace dalvaLin.Agent.SDK.Modules.RemoteSettings
{
    internal class RemoteSettingsService
    {
        /// <summary>
        /// Raised with the downloaded settings as sender and null event args, only after those
        /// settings have been saved.
        /// </summary>
        public event EventHandler AgentWasRemoved;

        private readonly ServerApi _serverApi;
        private readonly SettingsFileService _settingsFileService;
        private readonly LogService _logService;
        private readonly SDKConfigurator _configurator;

        public RemoteSettingsService(ServerApi serverApi, SettingsFileService settingsFileService, LogService logService,
            SDKConfigurator configurator)
        {
            _serverApi = serverApi;
            _settingsFileService = settingsFileService;
            _logService = logService;
            _configurator = configurator;
        }

        public Result<BusinessException, SDKRemoteSettings> DownloadRemoteSettings()
        {
            // Endpoints are resolved before the settings request, and a failure in either step
            // returns before anything is written to disk.
            var sdkEndpointsSettings = RetrieveEndpointServerAddress();
            if (sdkEndpointsSettings.IsFailure)
            {
                return sdkEndpointsSettings.Failure;
            }
            
            var getRemoteSettings = GetRemoteSettings();
            if (getRemoteSettings.IsFailure)
            {
                return getRemoteSettings.Failure;
            }

            var remoteSettings = getRemoteSettings.Success;
            // The endpoint addresses are stored in the same settings file as the frequencies and
            // log options.
            remoteSettings.EndpointSettings = sdkEndpointsSettings.Success;
            var saveSettings = _settingsFileService.CreateOrUpdateFile(remoteSettings);
            if (saveSettings.IsFailure)
            {
                return saveSettings.Failure;
            }

            // This runs before the removal check, so a removed agent still gets the server's log
            // level and enabled flag.
            _logService.UpdateLogWithRemoteConfigs(remoteSettings.IsEnabled, remoteSettings.Level);
            
            if (remoteSettings.AgentIsRemoved)
            {
                AgentWasRemoved?.Invoke(remoteSettings, null);
                // The cast makes the Result conversion treat the exception as the failure side.
                return (BusinessException)new AgentRemovedException("This agent is marked as removed");
            }

            return remoteSettings;
        }

        /// <summary>
        /// Reads the stored settings, changes the level and enabled flag on that object and applies
        /// them to the log service; the changed object is returned but is not written back to the
        /// file.
        /// </summary>
        public Result<BusinessException, SDKRemoteSettings> UpdateLogRemoteSettings(bool logIsEnable, Model_LoggingLevelEnum logLevel)
        {
            var settingsRetrieved = _settingsFileService.ReadFromFile<SDKRemoteSettings>();
            if (settingsRetrieved.IsFailure)
            {
                return settingsRetrieved.Failure;
            }

            var settings = settingsRetrieved.Success as SDKRemoteSettings;

            settings.Level = logLevel;
            settings.IsEnabled = logIsEnable;

            _logService.UpdateLogWithRemoteConfigs(logIsEnable, logLevel);
            return settings;
        }

        private Result<BusinessException, SDKRemoteSettings> GetRemoteSettings()
        {
            // The async API call is run through AsyncHelper.RunSync, so this method stays
            // synchronous for its callers.
            var apiResponse = AsyncHelper.RunSync(() => _serverApi.RemoteSettings.GetSettings());
            if (apiResponse.Success)
            {
                var remoteSettings = apiResponse.Data;
                AgentSDK.Log.Debug("Remote settings updated successfully");
                return remoteSettings;
            }

            // Any unsuccessful response, whatever its cause, is reported as a
            // ServiceUnavailableException.
            AgentSDK.Log.Error("The API Agents was unavailable. Please, try again later.");
            return new ServiceUnavailableException("Failed to retrieve Remote settings (send heartbeat frequency, send monitoring data frequency and log settings): The API Agents was unavailable. Please, try again later.");
        }

        private Result<BusinessException, SDKEndpointsSettings> RetrieveEndpointServerAddress()
        {
            var endpointSettingsApiResponse = AsyncHelper.RunSync(() => _serverApi.Endpoints.GetEndpointsServerAddress());
            if (!endpointSettingsApiResponse.Success)
            {
                AgentSDK.Log.Error("Failed to retrieve endpoints server addresses. Please, try again later.");
                return new ServiceUnavailableException("Failed to retrieve endpoints server addresses. Please, try again later.");
            }

            // The SDK API endpoint is handled first; if it fails, the logs endpoint is left
            // unchanged.
            var handleSdkApiEndpoint = HandleSDKApiEndpoint(endpointSettingsApiResponse.Data.SDKApiEndPoint);
            if (handleSdkApiEndpoint.IsFailure)
            {
                AgentSDK.Log.Error(handleSdkApiEndpoint.Failure,"Failed to retrieve endpoint server addresses for sdk api.");
                return handleSdkApiEndpoint.Failure;
            }

            var handleLogsApiEndpoint = HandleLogsApiEndpoint(endpointSettingsApiResponse.Data.LogsApiEndPoint);
            if (handleLogsApiEndpoint.IsFailure)
            {
                return handleLogsApiEndpoint.Failure;
            }

            return endpointSettingsApiResponse.Data;
        }

        private Result<BusinessException, Unit> HandleLogsApiEndpoint(string logsApiEndPoint)
        {
            var oldLogsUri = _configurator.LogsUri;
            var newLogsUriResult = logsApiEndPoint.TryToUri();

            if (newLogsUriResult.IsFailure)
            {
                return newLogsUriResult.Failure;
            }

            // Work is done only when the parsed logs URI differs from the one currently
            // configured.
            if (!newLogsUriResult.Success.IsEqual(oldLogsUri))
            {
                _configurator.SetLogsUri(newLogsUriResult.Success);

                // Before the SDK has started, only the configurator is updated and the running
                // logger is not replaced.
                if (AgentSDK.Started)
                {
                    // A new logger whose HTTP sink points at the new address replaces the SDK's
                    // current instance.
                    var logger = _logService.StartSinkHttp(_configurator.LogsUri, _configurator.AgentDisplayName,
                        _configurator.Module, _configurator.MachineId, _configurator.AgentToken,
                        _configurator.TenantName, _configurator.ModuleId);
                    AgentSDK.Instance.SetLogger(logger);
                    AgentSDK.Log.Information("Logger instance has been updated because the Logs Url has been changed to {logsUri}", _configurator.LogsUri);
                }
            }

            return Unit.Successful;
        }

        private Result<BusinessException, Unit> HandleSDKApiEndpoint(string sdkApiEndPoint)
        {
            var baseUriString = _configurator.BaseUri.AbsoluteUri;

            if (!sdkApiEndPoint.Equals(baseUriString, StringComparison.InvariantCultureIgnoreCase))
            {
                // If SetBaseUri cannot accept the string, its failure is passed up and the logs
                // endpoint is never processed.
                var setBaseUri = _configurator.SetBaseUri(sdkApiEndPoint);
                if (setBaseUri.IsFailure)
                {
                    return setBaseUri.Failure;
                }
            }

            return Unit.Successful;
        }
    }
}
