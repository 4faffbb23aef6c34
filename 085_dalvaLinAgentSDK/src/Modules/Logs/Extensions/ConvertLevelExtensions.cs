/*
 * Maps the SDK's logging levels onto Serilog levels; Trace becomes Verbose and Critical becomes
 * Fatal, while the others keep their names.
 */
using dalvaLin.Agent.SDK.Modules.Logs.Model;
using Serilog.Events;
using System;

namespace dalvaLin.Agent.SDK.Modules.Logs.Extensions;

internal static class ConvertLevelExtensions
{
    public static LogEventLevel ToSerilogLogEventLevel(this LoggingLevelEnum level)
    {
        switch (level)
        {
            case LoggingLevelEnum.Trace:
                return LogEventLevel.Verbose;

            case LoggingLevelEnum.Debug:
                return LogEventLevel.Debug;

            case LoggingLevelEnum.Information:
                return LogEventLevel.Information;

            case LoggingLevelEnum.Warning:
                return LogEventLevel.Warning;

            case LoggingLevelEnum.Error:
                return LogEventLevel.Error;

            case LoggingLevelEnum.Critical:
                return LogEventLevel.Fatal;

            default:
                // Any value without a case, including Unsetted, throws, so callers must pass a
                // real level.
                throw new NotSupportedException(level.ToString());
        }
    }
}
