using System;
using System.Net;
using dalvaLin.Agent.SDK.Common.Helpers;
using dalvaLin.Agent.SDK.Modules.Logs.Model;
using dalvaLin.DesignPatterns.Results;
using torrelio.SharedKernel.Exceptions;

namespace dalvaLin.Agent.SDK.Agent
{
    /// <summary>
    /// The running configuration every service reads: what Setup was given, the addresses the
    /// server hands out and the agent's credentials once it is authenticated.
    /// </summary>
    internal class SDKConfigurator
    {
        private Guid? _machineId;

        public Uri BaseUri { get; private set; }

        public Uri LogsUri { get; private set; }

        public string WorkFolder { get; private set; }

        public LoggingFileConfigModel LoggingFileConfig { get; private set; }

        public string Module { get; private set; }

        public string AgentDisplayName { get; private set; }

        public string ServiceName { get; private set; }

        public IWebProxy WebProxy { get; private set; }

        public string TenantName { get; private set; }

        public string AgentToken { get; private set; }

        public Guid? ModuleId { get; private set; }

        /// <summary>
        /// Read from the machine on first use.
        /// </summary>
        public Guid MachineId => (_machineId ?? (_machineId = EnviromentSettings.Instance.GetMachineId())).Value;

        /// <summary>
        /// Keeps the current address when the new one is not an absolute URI.
        /// </summary>
        public Result<BusinessException, Unit> SetBaseUri(string baseUri)
        {
            var uri = baseUri.TryToUri();
            if (uri.IsFailure)
                return uri.Failure;

            BaseUri = uri.Success;
            return Unit.Successful;
        }

        public void SetLogsUri(Uri logsUri) => LogsUri = logsUri;

        public void SetWorkFolder(string workFolder) => WorkFolder = workFolder;

        public void SetLoggingFileConfig(int fileSizeLimitBytes, LoggingLevelEnum loggingLevelFile, int retainedFileCountLimit) =>
            LoggingFileConfig = new LoggingFileConfigModel(fileSizeLimitBytes, loggingLevelFile, retainedFileCountLimit);

        public void SetModule(string module) => Module = module;

        public void SetAgentDisplayName(string agentDisplayName) => AgentDisplayName = agentDisplayName;

        public void SetServiceName(string serviceName) => ServiceName = serviceName;

        public void SetProxy(IWebProxy webProxy) => WebProxy = webProxy;

        public void SetTenantName(string tenantName) => TenantName = tenantName;

        public void SetAgentToken(string agentToken) => AgentToken = agentToken;

        public void SetModuleId(Guid? moduleId) => ModuleId = moduleId;
    }
}
