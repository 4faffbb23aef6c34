/*
 * Sets up SDK logging in two stages. UseLogs reads the saved remote settings, configures
 * LogService with them or with Error-level defaults, and installs a file and console logger;
 * StartSinkLogs then reads the saved auth settings and installs a logger that also ships events
 * over HTTP. StartSinkLogs relies on the level switch and file limits that Configure, called from
 * UseLogs, sets up, so UseLogs must run first.
 */
using dalvaLin.Agent.SDK.Modules.Agent;
using dalvaLin.Agent.SDK.Modules.Logs.Model;
using dalvaLin.Agent.SDK.Modules.RemoteSettings;
using dalvaLin.Agent.SDK.Setup;
using dalvaLin.DesignPatterns.Results;
using torrelio.SharedKernel.Exceptions;
using Serilog;

namespace dalvaLin.Agent.SDK.Modules.Logs.Extensions;

internal static class LogExtension
{
    /// <summary>
    /// The defaults are 10 MiB per file (10 * 1024 * 1024 = 10485760 bytes) and 10 retained files.
    /// </summary>
    internal static Result<BusinessException, Unit> UseLogs(this SDKContainer container,
        int defaultFileSizeLimitBytes = 10485760,
        int defaultRetainedFileCountLimit = 10)
    {
        var remoteResult = container.FileService.ReadFromFile<SDKRemoteSettings>();
        if (remoteResult.IsFailure)
            return remoteResult.Failure;

        var remote = remoteResult.Success;

        // With no saved settings, or when the agent was removed, logging stays on at Error level.
        if (remote is null || remote.AgentIsRemoved)
        {
            container.LogService.Configure(
                LoggingLevelEnum.Error,
                true,
                defaultFileSizeLimitBytes,
                defaultRetainedFileCountLimit
            );
        }
        else
        {
            container.LogService.Configure(
                remote.Level,
                remote.IsEnabled,
                defaultFileSizeLimitBytes,
                defaultRetainedFileCountLimit
            );
        }

        ILogger logger = container.LogService.StartWithoutSinkHttp();
        AgentSDK.Instance.SetLogger(logger);

        return Unit.Successful;
    }

    internal static Result<BusinessException, Unit> StartSinkLogs(this SDKContainer container, dalvaLin.Agent.SDK.Agent.SDKConfigurator options)
    {
        var authResult = container.FileService.ReadFromFile<SDKAgentAuthSettings>();
        if (authResult.IsFailure)
            return authResult.Failure;
        var auth = authResult.Success;

        ILogger logger = container.LogService.StartSinkHttp(options.LogsUri,
            options.AgentDisplayName,
            options.Module,
            options.MachineId,
            auth.AgentToken,
            options.TenantName,
            auth.ModuleId
        );
        AgentSDK.Instance.SetLogger(logger);

        return Unit.Successful;
    }
}
