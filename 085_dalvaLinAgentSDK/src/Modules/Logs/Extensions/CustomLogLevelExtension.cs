/*
 * Serilog enricher that adds a CustomLogLevel property naming each event's level in the SDK's own
 * terms, the reverse of ConvertLevelExtensions.
 */
using Serilog.Core;
using Serilog.Events;

namespace dalvaLin.Agent.SDK.Modules.Logs.Extensions;
public class CustomLogLevelExtension : ILogEventEnricher
{
    public void Enrich(LogEvent logEvent, ILogEventPropertyFactory propertyFactory)
    {
        var level = string.Empty;

        switch (logEvent.Level)
        {
            case LogEventLevel.Debug:
                level = "Debug";
                break;
            case LogEventLevel.Error:
                level = "Error";
                break;
            case LogEventLevel.Fatal:
                level = "Critical";
                break;
            case LogEventLevel.Information:
                level = "Information";
                break;
            case LogEventLevel.Verbose:
                level = "Trace";
                break;
            case LogEventLevel.Warning:
                level = "Warning";
                break;
        }

        // Serilog's six levels all have a case above, so the empty string only appears for an
        // out-of-range value; an already present CustomLogLevel property is left as is.
        logEvent.AddPropertyIfAbsent(propertyFactory.CreateProperty("CustomLogLevel", level));
    }
}
