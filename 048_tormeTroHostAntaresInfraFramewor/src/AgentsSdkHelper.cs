/*
 * Wraps a third-party agent SDK for the host service, so that other host code can set it up once,
 * send log lines and events through it, and shut it down. GetInstance creates a single shared
 * helper that fixes the service name and server address. Setup must succeed before anything is
 * forwarded, because it sets AgentStarted, which every Log and Event method checks. SetOptions is
 * the callback that fills in the SDK options. Proxy settings come from the send-file advanced
 * settings.
 */
using tormeTro.Host.Antares.Domain.Agents;
using tormeTro.Host.Domain.ResultModule;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Infra.Framework.EnvironmentSettings;
using Settings = JalvaTec.tormeTro.Host.Infra.Framework.EnvironmentSettings.Settings;
using AdvancedSettings = JalvaTec.tormeTro.Host.Business.AdvancedSettings;
using tormeTro.Host.Infra.Services.Manager;
using dalvaLin.Agent.SDK.Setup;
using System;
using System.IO;
using System.Net;

namespace tormeTro.Host.Antares.Infra.Framework.AgentsSDK
{
    public class AgentsSdkHelper
    {
        #region Variables
        private const string MODULE_NAME = "tormeTro Host";

        private const string HOST_TYPE = "Server";

        private const string AGENT_TYPE = "Printer";

        private const string SDK_FOLDER_NAME = "AntaresAgentSDK";

        private readonly string _sdkWorkFolder;

        private readonly string _serviceName;

        private readonly string _serverAddress;
        #endregion

        #region Static Methods
        public static AgentsSdkHelper Instance { get; private set; }

        /// <summary>
        /// Only the first call's arguments are used; later calls return the existing helper and
        /// ignore their serviceName and serverAddress.
        /// </summary>
        public static AgentsSdkHelper GetInstance(string serviceName, string serverAddress)
        {
            if (Instance == null)
                Instance = new AgentsSdkHelper(serviceName, serverAddress);

            return Instance;
        }
        #endregion

        #region Properties
        public bool AgentStarted { get; private set; }

        public AgentSDK AgentSDKInstance { get; private set; }
        #endregion

        #region Constructors
        private AgentsSdkHelper(string serviceName, string serverAddress)
        {
            _serviceName = serviceName;
            _serverAddress = serverAddress;
            // Each service gets its own SDK folder, e.g. service "Svc" uses
            // WorkFolder/AntaresAgentSDK/Svc.
            _sdkWorkFolder = Path.Combine(Settings.WorkFolder, SDK_FOLDER_NAME, _serviceName);
        }
        #endregion

        #region Public Methods
        public Result<Exception, bool> Setup(AgentsConfiguration agentsConfigurationKeys)
        {
            return Result.Run(() =>
            {
                // The two true flags are passed to the SDK's Setup as given, and SetOptions runs
                // as the options callback with the stored server address.
                var result = AgentSDK
                    .Instance
                    .Setup(config => SetOptions(config, agentsConfigurationKeys, _serverAddress), true, true);

                // Throwing inside the delegate hands the SDK's failure to Result.Run, so
                // AgentSDKInstance and AgentStarted stay unset on failure.
                if (result.IsFailure)
                    throw result.Failure;

                AgentSDKInstance = result.Success;

                AgentStarted = result.IsSuccess;

                return result.IsSuccess;
            });
        }

        public void Reset()
        {
            // The SDK is only reset after a successful Setup, but it is disposed in every case,
            // including after a failed one.
            if (AgentStarted)
                AgentSDK.Instance?.Reset();

            AgentSDK.Instance?.Dispose();
        }
        #endregion

        #region Methods
        private void SetOptions(AgentSDKOptions sdkOptions, AgentsConfiguration agentsConfigurationKeys, string serverAddress)
        {
            sdkOptions.SetWorkFolder(_sdkWorkFolder);

            sdkOptions.SetAgentDisplayName(ServicesHelper.GetDisplayNameByService(_serviceName));

            sdkOptions.SetServiceName(_serviceName);

            sdkOptions.SetAgentType(AGENT_TYPE);

            sdkOptions.SetVersion(Settings.Version);

            sdkOptions.SetModule(MODULE_NAME);

            sdkOptions.SetHostType(HOST_TYPE);

            sdkOptions.SetTenantName(agentsConfigurationKeys.TenantName);

            sdkOptions.SetOrganizationId(agentsConfigurationKeys.OrganizationId.ToString());

            // The suffix is appended without a separator, so serverAddress must end with '/':
            // "base/" gives "base/agent-sdk/", while "base" would give "baseagent-sdk/".
            sdkOptions.SetServerAddress($"{serverAddress}agent-sdk/");

            // With UseProxy off, no proxy is set on the options at all.
            if (AdvancedSettings.SendFileSettings.UseProxy)
                sdkOptions.SetProxy(GetProxy());
        }

        /// <summary>
        /// Until Setup succeeds, messages are dropped silently rather than buffered; the same guard
        /// applies to every Log and Event method below.
        /// </summary>
        public void LogCritical(string message)
        {
            if (AgentStarted)
                AgentSDK.Log.Critical(message);
        }
        public void LogDebug(string message)
        {
            if (AgentStarted)
                AgentSDK.Log.Debug(message);
        }
        public void LogError(string message)
        {
            if (AgentStarted)
                AgentSDK.Log.Error(message);
        }
        public void LogInformation(string message)
        {
            if (AgentStarted)
                AgentSDK.Log.Information(message);
        }
        public void LogTrace(string message)
        {
            if (AgentStarted)
                AgentSDK.Log.Trace(message);
        }
        public void LogWarning(string message)
        {
            if (AgentStarted)
                AgentSDK.Log.Warning(message);
        }

        /// <summary>
        /// additionalInfo defaults to an empty string, so callers may send just a display name.
        /// </summary>
        public void EventError(string displayName, string additionalInfo = "")
        {
            if (AgentStarted)
                AgentSDK.Event.Error(displayName, additionalInfo);
        }
        public void EventInformation(string displayName, string additionalInfo = "")
        {
            if (AgentStarted)
                AgentSDK.Event.Information(displayName, additionalInfo);
        }
        public void EventWarning(string displayName, string additionalInfo = "")
        {
            if (AgentStarted)
                AgentSDK.Event.Warning(displayName, additionalInfo);
        }

        private WebProxy GetProxy()
        {
            // The true argument makes the proxy bypass local addresses.
            var proxy = new WebProxy(AdvancedSettings.SendFileSettings.ProxyServer, true);

            // Credentials are attached only when UseCredentials is set; otherwise the proxy is
            // used without them.
            if (AdvancedSettings.SendFileSettings.UseCredentials)
            {
                proxy.Credentials = new NetworkCredential(
                    AdvancedSettings.SendFileSettings.ProxyUser,
                    AdvancedSettings.SendFileSettings.ProxyPassword,
                    AdvancedSettings.SendFileSettings.ProxyDomain);
            }

            return proxy;
        }
        #endregion
    }
}
