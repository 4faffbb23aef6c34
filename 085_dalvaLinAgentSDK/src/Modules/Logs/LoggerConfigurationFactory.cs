/*
 * Builds a Serilog logger configuration through chained extension methods. It starts from an empty
 * configuration, then adds a durable HTTP sink backed by buffer files, a rolling text-file sink
 * and enrichment properties. Each method changes the configuration it is given and returns that
 * same instance, so calls chain in any order before the logger is created.
 */
using System;
using Serilog;
using dalvaLin.Agent.SDK.Modules.Logs.Model;
using Serilog.Events;
using Serilog.Formatting.Json;
using System.IO;
using Serilog.Sinks.Http;
using dalvaLin.Agent.SDK.Common.Helpers;
using System.Net;
using Serilog.Sinks.File;

namespace dalvaLin.Agent.SDK.Modules.Logs
{
    internal static class LoggerConfigurationFactory
    {
        public static LoggerConfiguration CreateLoggerConfiguration()
        {
            return new LoggerConfiguration();
        }

        public static LoggerConfiguration WithSinkHttp(this LoggerConfiguration configuration, Uri url, string agentToken, string tenantName, 
            long bufferFileSizeLimitBytes, string workPath, IWebProxy webProxy)
        {
            var sinkUrl = url.ToString();
            // Requests go through a client built from the agent token, tenant name and proxy
            // instead of the sink's default client.
            var customHttpClient = new CustomHttpClient(agentToken, tenantName, webProxy);
            // Events are first written to buffer files under workPath/buffer, rolled by size up to
            // bufferFileSizeLimitBytes, and sent from there, so they are kept while the endpoint
            // cannot be reached.
            configuration.WriteTo.DurableHttpUsingFileSizeRolledBuffers(sinkUrl, $"{workPath}/buffer/serilog-es-buffer",
                httpClient: customHttpClient, bufferFileSizeLimitBytes: bufferFileSizeLimitBytes);
            return configuration;
        }

        public static LoggerConfiguration WithSinkFile(this LoggerConfiguration configuration, int fileSizeLimitBytes, int retainedFileCountLimit, string path)
        {
            // Each day gets its own dated file, and a file that reaches fileSizeLimitBytes rolls
            // over early; only retainedFileCountLimit files are kept.
            configuration.WriteTo.File($"{path}/logs/agent-logs-.txt", rollingInterval: RollingInterval.Day,
                outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}",
                fileSizeLimitBytes: fileSizeLimitBytes, retainedFileCountLimit: retainedFileCountLimit, rollOnFileSizeLimit: true);

            return configuration;
        }

        public static LoggerConfiguration WithSinkConsole(this LoggerConfiguration configuration)
        {
            return configuration;
        }

        public static LoggerConfiguration WithEnrichProperties(this LoggerConfiguration configuration, string agentDisplayName,
            string module, Guid machineId, string agentToken = "", Guid? moduleId = null)
        {
            configuration.Enrich.WithProperty("AgentDisplayName", agentDisplayName)
                .Enrich.WithProperty("Module", module)
                .Enrich.WithProperty("MachineId", machineId);

            // AgentToken and ModuleId are attached only when a token is given, so with the default
            // empty token ModuleId is left out even if a value was passed.
            if (!String.IsNullOrEmpty(agentToken))
            {
                configuration.Enrich.WithProperty("AgentToken", agentToken)
                    .Enrich.WithProperty("ModuleId", moduleId);
            }

            return configuration;
        }
    }
}
