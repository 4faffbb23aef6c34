/*
 * Lazily created singleton that turns caller-supplied options into SDK-wide configuration, builds
 * the service container and starts the agent. Setup must run first: it applies the options
 * delegate, validates the options, copies them into the static configurator, then creates the
 * container and enables logs and events. Start authenticates the agent, downloads remote settings,
 * starts the background tasks and the log sink, and only then marks the SDK as started. The logger
 * and event sender are static, so every instance shares them, and they are set through internal
 * setters rather than by Setup.
 */
using dalvaLin.Agent.SDK.Setup;
using dalvaLin.Agent.SDK.Agent;
using System;
using torrelio.SharedKernel.Exceptions;
using dalvaLin.DesignPatterns.Results;
using dalvaLin.Agent.SDK.Modules.RemoteSettings;
using dalvaLin.Agent.SDK.Common.WebSocket;
using dalvaLin.Agent.SDK.Common.Exceptions;
using dalvaLin.Agent.SDK.Modules.Event;
using dalvaLin.Agent.SDK.Modules.Logs;
using dalvaLin.Agent.SDK.Modules.Logs.Extensions;
using dalvaLin.Agent.SDK.Modules.Agent;

namespace dalvaLin.Agent.SDK.Setup
{
    public class AgentSDK
    {
        /// <summary>
        /// Static, so the values survive Dispose: an instance created afterwards reuses them until
        /// Setup overwrites them.
        /// </summary>
        internal static readonly SDKConfigurator Configuration = new SDKConfigurator();
        internal static readonly WebSocketConfigurator WebSocketConfigurator = new WebSocketConfigurator();
        private static AgentSDK _instance = null;
        private readonly AgentSDKOptions _agentOptions = new AgentSDKOptions();
       
        internal void SetLogger(ILogger logger)
        {
            _logger = logger;
        }
        public static ILogger Log => _logger;
        
        internal void SetEventSender(IEvent eventSender)
        {
            _event = eventSender;
        }
        public static IEvent Event => _event;
        internal static bool  Started { get; private set; }

        /// <summary>
        /// Created on first access; after Dispose clears the field, the next access builds a fresh
        /// instance with default options and no container.
        /// </summary>
        public static AgentSDK Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new AgentSDK();
                }
                return _instance;
            }
        }
        private static ILogger _logger;
        private static IEvent _event;
        private bool _setupWasCalled;
        private bool _setupWasCalledWithAuthenticationProperties;
        private SDKContainer _container;

        private AgentSDK()
        {
           
        }

        /// <summary>
        /// Configures the SDK and returns its own instance.
        /// </summary>
        /// <param name="agentOptionsFactory">option delegate</param>
        /// <param name="withAuthenticationProperties">whether the authentication properties are validated and applied</param>
        /// <param name="autoStart">whether the SDK is started right after the setup</param>
        /// <returns>instance</returns>
        public Result<BusinessException, AgentSDK> Setup(
            Action<AgentSDKOptions> agentOptionsFactory, 
            bool withAuthenticationProperties = true, 
            bool autoStart = false )
        {
            agentOptionsFactory(_agentOptions);

            // With autoStart the authentication properties are always validated, because Start
            // needs them; for example, autoStart true with withAuthenticationProperties false
            // still calls Validate(true).
            var validationResult = autoStart ? _agentOptions.Validate(true) : _agentOptions.Validate(withAuthenticationProperties);

            if (validationResult.IsFailure) return validationResult.Failure;


            var baseUriResult = Configuration.SetBaseUri(_agentOptions.BaseUri);
            if (baseUriResult.IsFailure) return baseUriResult.Failure;

            Configuration.SetWorkFolder(_agentOptions.WorkFolder);
            Configuration.SetLoggingFileConfig(_agentOptions.FileSizeLimitBytes, _agentOptions.LoggingLevelFile, _agentOptions.RetainedFileCountLimit);
            Configuration.SetModule(_agentOptions.Module);
            Configuration.SetAgentDisplayName(_agentOptions.AgentDisplayName);
            Configuration.SetServiceName(_agentOptions.ServiceName);
            Configuration.SetProxy(_agentOptions.WebProxy);

            // When this branch is skipped, the parameterless Start fails with
            // AuthPropertiesNotSetupException until Start(tenantName, organizationId) supplies the
            // missing values.
            if(autoStart || withAuthenticationProperties)
            {
                Configuration.SetTenantName(_agentOptions.TenantName);
                _setupWasCalledWithAuthenticationProperties = true;
            }

            // Each Setup call builds a new container from the shared configuration, replacing any
            // earlier one.
            _container = new SDKContainer(Configuration);

            _container.Configure();

            // 10485760 bytes is 10 × 1024 × 1024, so 10 MiB; these values are fixed here and do
            // not come from the options.
            _container.UseLogs(10485760, 10);
            _container.UseEvents();

            // Set before the autoStart branch so that the guard in Start passes.
            _setupWasCalled = true;
            if(autoStart)
            {
                var result = Start();
                if (result.IsFailure) return result.Failure;
            }

            // Returns the static field, which is this object when it was obtained through
            // Instance.
            return _instance;
        }

        /// <summary>
        /// Start SDK and auth agent
        /// </summary>
        /// <param name="tenantName"></param>
        /// <param name="organizationId"></param>
        /// <returns></returns>
        public Result<BusinessException, String> Start(string tenantName, string organizationId)
        {
            // Lets a caller that ran Setup without authentication properties supply them now; they
            // are validated before the configuration or flag changes.
            _agentOptions.SetOrganizationId(organizationId);
            _agentOptions.SetTenantName(tenantName);
            var validationResult = _agentOptions.Validate(true);
            if (validationResult.IsFailure) return validationResult.Failure;

            Configuration.SetTenantName(tenantName);
            _setupWasCalledWithAuthenticationProperties = true;

            return Start();
        }

        /// <summary>
        /// Start SDK and auth agent
        /// </summary>
        /// <returns></returns>
        public Result<BusinessException, String> Start()
        {

            // Setup is checked before authentication properties, so a caller that never ran Setup
            // gets SetupNotCalledException.
            if (!_setupWasCalled) return new SetupNotCalledException();

            if (!_setupWasCalledWithAuthenticationProperties) return new AuthPropertiesNotSetupException();

            Log.Debug("Start method was called");

            Result<BusinessException, string> authResult;
            bool isNewAgent;


            // isNewAgent is filled here and decides below whether the existing agent record is
            // updated.
            authResult = _container.AgentService.AuthAgent(_agentOptions, out isNewAgent);

            if (authResult.IsFailure)
                return authResult.Failure;

            // Removal notifications from remote settings lead to WhenAgentIsRemoved suspending the
            // container's suspendable services.
            _container.RemoteSettingsService.AgentWasRemoved += WhenAgentIsRemoved;

            // A failed download returns before the background tasks and log sink start, leaving
            // Started false even though authentication succeeded.
            var remoteSettings = _container.RemoteSettingsService.DownloadRemoteSettings();

            if (remoteSettings.IsFailure) return remoteSettings.Failure;

            
            _container.UseRemoteSettingsTask();

            var sinkResult = _container.StartSinkLogs(Configuration);
            if (sinkResult.IsFailure)
                return sinkResult.Failure;

            // Only an agent that already existed is updated with the current options; a newly
            // created one skips this.
            if (!isNewAgent)
            {
				_container.AgentService.UpdateAgent(_agentOptions);
			}

            _container.TasksService.UseTasks(_agentOptions.MonitoringDynamicData);

            // Reached only when every earlier step succeeded.
            Started = true;

            return authResult.Success;

        }

        /// <summary>
        /// Get agent token 
        /// </summary>
        /// <returns></returns>
        public Result<BusinessException, string> GetAgentToken()
        {

            if (!_setupWasCalled) return new SetupNotCalledException();

            // A successful read with a null value means no stored authentication exists yet, which
            // is reported separately below.
            var authJsonResult = _container.FileService.ReadFromFile<SDKAgentAuthSettings>();

            if(authJsonResult.IsFailure)
            {
                return authJsonResult.Failure;
            }

            if (authJsonResult.Success == null)
            {
                return new UnauthenticatedAgentException("The agent has not been authenticated yet");
            }

            return authJsonResult.Success.AgentToken;
            
        }

        /// <summary>
        /// When the agent was removed, the SDK suspends its suspendable services.
        /// </summary>
        private void WhenAgentIsRemoved(object sender, EventArgs e)
        {
            _container.SuspendAllSuspendableServices();
        }
        /// <summary>
        /// This method resets files and authentication
        /// </summary>
        public void Reset()
        {
            // Depends on the container created by Setup.
            _container.FileService.DeleteSettingsFiles();
        }
        /// <summary>
        /// Dispose object
        /// </summary>
        public void Dispose()
        {
            // Clears only the cached instance; the static configurators, logger and event sender
            // stay as they are.
            _instance = null;
        }

    }
}
