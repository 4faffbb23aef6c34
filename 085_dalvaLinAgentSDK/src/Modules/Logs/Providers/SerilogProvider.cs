/*
 * Forwards each SDK log call unchanged to the wrapped Serilog logger, passing the message template
 * and property values straight through so Serilog renders the template. Only the level names
 * differ between the two loggers. Disposal reaches the Serilog logger only when that logger
 * implements IDisposable.
 */
using System;

namespace dalvaLin.Agent.SDK.Modules.Logs.Providers
{
    /// <summary>
    /// The SDK logger over a Serilog logger: Trace is Verbose and Critical is Fatal.
    /// </summary>
    internal class SerilogProvider : ILogger
    {
        /// <summary>
        /// Stored by the constructor without a check and used by every method for the provider's
        /// whole life.
        /// </summary>
        private readonly Serilog.ILogger _logger;

        public SerilogProvider(Serilog.ILogger logger)
        {
            _logger = logger;
        }

        public void Trace(string messageTemplate, params object[] propertyValues) => _logger.Verbose(messageTemplate, propertyValues);

        public void Debug(string messageTemplate, params object[] propertyValues) => _logger.Debug(messageTemplate, propertyValues);

        public void Information(string messageTemplate, params object[] propertyValues) => _logger.Information(messageTemplate, propertyValues);

        public void Warning(string messageTemplate, params object[] propertyValues) => _logger.Warning(messageTemplate, propertyValues);

        public void Error(string messageTemplate, params object[] propertyValues) => _logger.Error(messageTemplate, propertyValues);

        /// <summary>
        /// The exception goes to Serilog as its own argument, so it is attached to the event rather
        /// than rendered into the template text.
        /// </summary>
        public void Error(Exception exception, string messageTemplate, params object[] propertyValues) => _logger.Error(exception, messageTemplate, propertyValues);

        public void Critical(string messageTemplate, params object[] propertyValues) => _logger.Fatal(messageTemplate, propertyValues);

        public void Critical(Exception exception, string messageTemplate, params object[] propertyValues) => _logger.Fatal(exception, messageTemplate, propertyValues);

        /// <summary>
        /// Flushes and closes the sinks of the Serilog logger.
        /// </summary>
        public void Dispose() => (_logger as IDisposable)?.Dispose();
    }
}
