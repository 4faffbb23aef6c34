using dalvaLin.Agent.SDK.Modules.Logs.Model;

namespace dalvaLin.Agent.SDK.Modules.Agent.Api.Contracts.Commands
{
    /// <summary>
    /// Order from the server to change the agent's log settings, applied through
    /// RemoteSettingsService.UpdateLogRemoteSettings.
    /// </summary>
    internal class UpdateLogSettingsCommand
    {
        public bool IsEnabled { get; set; }

        public LoggingLevelEnum Level { get; set; }
    }
}
