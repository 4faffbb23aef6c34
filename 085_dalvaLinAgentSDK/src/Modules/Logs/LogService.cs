/*
 * Builds and replaces the SDK's Serilog-backed logger while holding the level and enabled state it
 * reads. Configure must run first: it stores the file limits, creates the level switch and sets
 * its level. Both Start methods build a fresh logger around that switch, so later SetLevelTo calls
 * reach the running logger, while the enabled flag is read per event only by the HTTP
 * configuration's filter.
 */
using dalvaLin.Agent.SDK.Agent;
using dalvaLin.Agent.SDK.Common;
using dalvaLin.Agent.SDK.Modules.Logs.Extensions;
using dalvaLin.Agent.SDK.Modules.Logs.Model;
using dalvaLin.Agent.SDK.Setup;
using Serilog;
using Serilog.Core;
using Serilog.Events;
using System;

namespace dalvaLin.Agent.SDK.Modules.Logs;

internal class LogService : ISuspendable
{
    /// <summary>
    /// Starts as Unsetted, so the first Configure with a real level always pushes that level to the
    /// switch.
    /// </summary>
    private LoggingLevelEnum _logLevel = LoggingLevelEnum.Unsetted;
    private bool _logIsEnabled = false;
    private int _fileSizeLimitBytes;
    private int _retainedFileCountLimit;
    private LoggingLevelSwitch _logLevelSwitch;
    private ILogger _logger;

    public int FileSizeLimitBytes { get => _fileSizeLimitBytes; }
    public int RetainedFileCountLimit { get => _retainedFileCountLimit; }
    public bool LogIsEnabled { get => _logIsEnabled; }
    public LoggingLevelEnum LogLevel { get => _logLevel; }

    public void Configure(LoggingLevelEnum loggingLevelFile = LoggingLevelEnum.Error, bool logIsEnable = true, int fileSizeLimitBytes = 10485760, int retainedFileCountLimit = 10)
    {
        _fileSizeLimitBytes = fileSizeLimitBytes;
        _retainedFileCountLimit = retainedFileCountLimit;
        // A new switch on each call; loggers built earlier keep the old one.
        _logLevelSwitch = new LoggingLevelSwitch();
        _logIsEnabled = logIsEnable;
        SetLevelTo(loggingLevelFile);
    }

    public LogEventLevel SetLevelTo(LoggingLevelEnum level)
    {
        // The switch is only touched when the level differs from the stored one; the return is the
        // switch's current minimum either way.
        if (_logLevel != level)
        {
            _logLevel = level;
            _logLevelSwitch.MinimumLevel = level.ToSerilogLogEventLevel();
        }

        return _logLevelSwitch.MinimumLevel;
    }

    public ILogger StartWithoutSinkHttp()
    {
        var filesFolder = AgentSDK.Configuration.WorkFolder;
        var cfg = LoggerConfigurationFactory.CreateLoggerConfiguration()
            .Enrich.With<CustomLogLevelExtension>();

        LoggerConfigurationFactory
            .WithSinkFile(cfg, _fileSizeLimitBytes, _retainedFileCountLimit, filesFolder)
            .MinimumLevel.ControlledBy(_logLevelSwitch);

        LoggerConfigurationFactory.WithSinkConsole(cfg);

        return GetLogger(cfg);
    }

    /// <summary>
    /// The URL is built with new Uri(logsUri, "v1/loggings"), so how much of logsUri's path
    /// survives depends on whether it ends in a slash.
    /// </summary>
    public ILogger StartSinkHttp(Uri logsUri,
        string agentDisplayName,
        string module,
        Guid machineId,
        string agentToken,
        string tenantName,
        Guid? moduleId)
    {
        var logsUrl = new Uri(logsUri, $"v1/loggings");
        var filesFolder = AgentSDK.Configuration.WorkFolder;
        var webProxy = AgentSDK.Configuration.WebProxy;

        var cfg = LoggerConfigurationFactory.CreateLoggerConfiguration()
            .Enrich.With<CustomLogLevelExtension>();

        LoggerConfigurationFactory
            .WithSinkHttp(cfg, logsUrl, agentToken, tenantName, _fileSizeLimitBytes, filesFolder, webProxy)
            .MinimumLevel.ControlledBy(_logLevelSwitch)
            .Filter.ByExcluding(x => !_logIsEnabled);

        LoggerConfigurationFactory
            .WithEnrichProperties(cfg, agentDisplayName, module, machineId, agentToken, moduleId);

        LoggerConfigurationFactory.WithSinkConsole(cfg);

        return GetLogger(cfg);
    }

    public void UpdateLogWithRemoteConfigs(bool logIsEnable, LoggingLevelEnum logLevel)
    {
        if (logIsEnable)
        {
            EnableLog();
        }
        else
        {
            DisableLog();
        }

        SetLevelTo(logLevel);
    }

    private ILogger GetLogger(LoggerConfiguration configuration)
    {
        var _serilogLogger = configuration.CreateLogger();

        // Both branches wrap the new Serilog logger; the else branch disposes the previous wrapper
        // first, so only the returned instance should be kept.
        if (_logger is null)
        {
            _logger = new Providers.SerilogProvider(_serilogLogger);
        }
        else
        {
            _logger.Dispose();
            _logger = new Providers.SerilogProvider(_serilogLogger);
        }

        return _logger;
    }

    private bool EnableLog()
    {
        if (!_logIsEnabled)
            _logIsEnabled = true;

        return _logIsEnabled;
    }

    private bool DisableLog()
    {
        if (_logIsEnabled)
            _logIsEnabled = false;

        return _logIsEnabled;
    }

    /// <summary>
    /// Falls back to a file and console logger at Error level with logging enabled, and installs it
    /// on the AgentSDK instance in place of whatever logger was set.
    /// </summary>
    public void Suspend()
    {
        AgentSDK.Log.Warning("Sync Log Service was suspended. The logs is not going to sync with server, but going to save in local files with Error as minimum log level.");
        SetLevelTo(LoggingLevelEnum.Error);
        EnableLog();

        ILogger logger = StartWithoutSinkHttp();
        AgentSDK.Instance.SetLogger(logger);

    }
}
