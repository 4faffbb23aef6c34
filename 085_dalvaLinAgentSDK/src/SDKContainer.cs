/*
 * Holds one instance of each SDK service and wires them together from a single SDKConfigurator.
 * Configure builds the services in dependency order and hands the shared file service, server API
 * and event buffer to the services that need them, so every consumer works against the same
 * objects. When the agent has been removed, SuspendAllSuspendableServices stops the log, task and
 * event services, and does so only on its first call.
 */
using dalvaLin.Agent.SDK.Modules.Event.Buffer;

namespace dalvaLin.Agent.SDK
{
    using dalvaLin.Agent.SDK.Agent;
    using dalvaLin.Agent.SDK.Modules.Agent.Services;
    using dalvaLin.Agent.SDK.Modules.Event;
    using dalvaLin.Agent.SDK.Modules.Logs;
    using dalvaLin.Agent.SDK.Modules.RemoteSettings;
    using dalvaLin.Agent.SDK.Services;
    using Setup;

    /// <summary>
    /// Container of all services provided by SDK
    /// </summary>
    internal class SDKContainer
    {
        public SDKContainer(SDKConfigurator options)
        {
            // The options are only stored here; nothing is built until Configure runs, so the
            // service properties stay null until Configure or an internal setter assigns them.
            this._options = options;
        }

        public SettingsFileService FileService { get; internal set; }

        public ServerApi ServerApi { get; internal set; }

        public LogService LogService { get; internal set; }

        public RemoteSettingsService RemoteSettingsService { get; private set; }

        public TasksService TasksService { get; private set; }

        public AgentService AgentService { get; private set; }

        public EventBufferService EventBuffer { get; private set; }

        public EventService EventService { get; private set; }

        public void Configure()
        {
            // Order matters: each constructor below receives services created on earlier lines, so
            // moving a line above its dependencies would pass null in. For example, TasksService
            // needs RemoteSettingsService and EventBuffer to exist first.
            this.FileService = new SettingsFileService();
            this.ServerApi = new ServerApi(this._options);
            this.LogService = new LogService();
            this.EventBuffer = new EventBufferService(_options.WorkFolder);
            this.AgentService = new AgentService(this._options, this.FileService, this.ServerApi);
            this.EventService = new EventService(this.ServerApi, this.EventBuffer);
            this.RemoteSettingsService =
                new RemoteSettingsService(this.ServerApi, this.FileService, this.LogService, this._options);
            this.TasksService =
                new TasksService(this.FileService, this.ServerApi, this.RemoteSettingsService, this.EventBuffer);
        }

        /// <summary>
        /// Suspend all services that can be suspended
        /// This method only suspends the first time it is called.
        /// </summary>
        public void SuspendAllSuspendableServices()
        {
            // Configure must have run before this point, because the services suspended below are
            // null until it does.
            if (this._servicesWasSuspended)
            {
                return;
            }

            AgentSDK.Log.Information("This agent was removed. Your's activities is suspended.");

            // The flag is set before the Suspend calls, so any later call returns at the guard
            // above. The agent, remote settings, file and server API services are not suspended
            // here.
            this._servicesWasSuspended = true;

            this.LogService.Suspend();
            this.TasksService.Suspend();
            this.EventService.Suspend();
        }

        private readonly SDKConfigurator _options;
        private bool _servicesWasSuspended;
    }
}
