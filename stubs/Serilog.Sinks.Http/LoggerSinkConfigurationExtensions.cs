// Stand-in for Serilog.Sinks.Http (8.x): the durable HTTP sink that 085's LoggerConfigurationFactory
// adds with WriteTo.DurableHttpUsingFileSizeRolledBuffers.
using System;
using Serilog.Configuration;
using Serilog.Sinks.Http;
using Serilog.Sinks.Http.Private;

namespace Serilog
{
    /// <summary>
    /// Adds the HTTP sinks to a logger configuration.
    /// </summary>
    public static class LoggerSinkConfigurationExtensions
    {
        /// <summary>
        /// Adds a durable sink that writes every log event to buffer files named after
        /// <paramref name="bufferBaseFileName"/> (a new file when one reaches
        /// <paramref name="bufferFileSizeLimitBytes"/>, at most 31 kept) and posts them from there
        /// to <paramref name="requestUri"/> as JSON arrays of up to 1000 events every 2 seconds,
        /// so events survive a server that cannot be reached and a restart of the process.
        /// </summary>
        public static LoggerConfiguration DurableHttpUsingFileSizeRolledBuffers(
            this LoggerSinkConfiguration sinkConfiguration,
            string requestUri,
            string bufferBaseFileName = "Buffer",
            long? bufferFileSizeLimitBytes = DurableHttpSink.DefaultBufferFileSizeLimitBytes,
            IHttpClient httpClient = null)
        {
            if (sinkConfiguration == null)
                throw new ArgumentNullException("sinkConfiguration");
            if (requestUri == null)
                throw new ArgumentNullException("requestUri");
            if (bufferBaseFileName == null)
                throw new ArgumentNullException("bufferBaseFileName");
            if (bufferFileSizeLimitBytes.HasValue && bufferFileSizeLimitBytes.Value < 0)
                throw new ArgumentOutOfRangeException("bufferFileSizeLimitBytes", "Negative value provided; file size limit must be non-negative.");

            DurableHttpSink sink = new DurableHttpSink(
                requestUri,
                bufferBaseFileName,
                bufferFileSizeLimitBytes,
                httpClient ?? new DefaultHttpClient());
            return sinkConfiguration.Sink(sink);
        }
    }
}
