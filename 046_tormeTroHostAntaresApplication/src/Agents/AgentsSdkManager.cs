/*
 * Drives the agent monitoring SDK for the current process. On Setup it asks an IAgentsSdkService
 * whether to start and gets the current keys. It then resets and sets up an AgentsSdkHelper when
 * the agent is not started or the keys changed. All log and event calls are passed straight to
 * that helper. The flag check must follow GetUpdatedKeys, because that call is what sets
 * AgentKeysHasBeenUpdated.
 */
using tormeTro.Host.Antares.Application.Interfaces;
using tormeTro.Host.Antares.Infra.Framework.AgentsSDK;
using tormeTro.Host.Infra.Services.Manager;
using JalvaTec.tormeTro.Host.Domain.ServerConfigurationModule;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;
using System;
using System.Diagnostics;

namespace tormeTro.Host.Antares.Application.Agents
{
    public class AgentsSdkManager : IAgentsSdkManager
    {
        private readonly IAgentsSdkService _agentsSdkService;
        private readonly AgentsSdkHelper _agentSdkHelper;
        private readonly Logger _logger;

        /// <summary>
        /// Without an injected service, it falls back to AgentsSdkLegacyService, pointed at the
        /// same platform URL the helper receives.
        /// </summary>
        public AgentsSdkManager(IAgentsSdkService agentsSdkService = null)
        {
            var processName = ServicesHelper.GetServiceNameByProcess(Process.GetCurrentProcess().ProcessName);
            var platformUrl = ServerSettings.GetAntaresInstance().AgentsAPIAntaresServerAddress;

            _agentsSdkService = agentsSdkService ?? new AgentsSdkLegacyService(platformUrl);
            _agentSdkHelper = AgentsSdkHelper.GetInstance(processName, platformUrl);
            _logger = Logger.GetLogger(LogType.Antares);
        }

        public void Setup()
        {
            // Any exception from the steps below is caught and logged at Info level, so Setup does
            // not pass it on to its caller.
            try
            {
                _logger.Info("Iniciando processo de setup do SDK de monitoramento de agentes.");

                var shouldStartSdk = _agentsSdkService.ShouldStartSdk();

                _logger.Debug($"SDK deve ser iniciado: {shouldStartSdk}.");

                if (!shouldStartSdk)
                {
                    return;
                }

                var agentsConfiguration = _agentsSdkService.GetUpdatedKeys();

                _logger.Debug($"OrganizationId: {agentsConfiguration.OrganizationId}.");
                _logger.Debug($"TenantName: {agentsConfiguration.TenantName}.");

                // Neither service shown here clears this flag, so once keys have changed, every
                // later Setup on the same service instance resets and sets up the helper again.
                if (_agentsSdkService.AgentKeysHasBeenUpdated)
                {
                    _agentSdkHelper.Reset();
                }

                // An agent that is already started with unchanged keys is left alone. For example,
                // a first call with AgentStarted false runs Setup, and a second call with the same
                // keys skips it.
                if (!_agentSdkHelper.AgentStarted || _agentsSdkService.AgentKeysHasBeenUpdated)
                {
                    var setupResult = _agentSdkHelper.Setup(agentsConfiguration);
                    if (setupResult.IsFailure)
                    {
                        // A failure result is logged, and Setup returns without throwing.
                        _logger.Info($"Erro ao realizar o setup: {setupResult.Failure}.");
                        return;
                    }
                    _logger.Info("Setup realizado com sucesso.");
                }
            }
            catch (Exception ex)
            {
                _logger.Info(ex.ToString());
            }
        }

        /// <summary>
        /// These log and event methods forward to the helper without checking whether Setup ran or
        /// succeeded.
        /// </summary>
        public void LogCritical(string message)
        {
            _agentSdkHelper.LogCritical(message);
        }

        public void LogDebug(string message)
        {
            _agentSdkHelper.LogDebug(message);
        }

        public void LogError(string message)
        {
            _agentSdkHelper.LogError(message);
        }

        public void LogTrace(string message)
        {
            _agentSdkHelper.LogTrace(message);
        }

        public void LogWarning(string message)
        {
            _agentSdkHelper.LogWarning(message);
        }

        public void LogInformation(string message)
        {
            _agentSdkHelper.LogInformation(message);
        }

        public void EventError(string displayName, string additionalInfo = "")
        {
            _agentSdkHelper.EventError(displayName, additionalInfo);
        }

        public void EventInformation(string displayName, string additionalInfo = "")
        {
            _agentSdkHelper.EventInformation(displayName, additionalInfo);
        }

        public void EventWarning(string displayName, string additionalInfo = "")
        {
            _agentSdkHelper.EventWarning(displayName, additionalInfo);
        }
    }
}
