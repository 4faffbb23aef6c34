/*
 * Collects the agent's startup settings through chained Set and Add methods and checks them before
 * use. Each setter stores one value and returns the same instance, so calls can be chained. The
 * properties have private setters, so from outside these methods are the only way to change them.
 * Validate runs its checks in a fixed order and returns the first failure: required strings first,
 * then the service name and version formats, the log file limits, and finally the work folder and
 * the paths the SDK builds under it.
 */
namespace dalvaLin.Agent.SDK.Setup
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using DesignPatterns.Results;
    using dalvaLin.Agent.SDK.Common.Exceptions;
    using dalvaLin.Agent.SDK.Common.Helpers;
    using dalvaLin.Agent.SDK.Modules.Agent.Api.Options;
    using dalvaLin.Agent.SDK.Modules.Logs.Model;
    using torrelio.SharedKernel.Exceptions;

    public class AgentSDKOptions
    {
        internal Result<BusinessException, Unit> Validate(bool validateAllProperties)
        {
            // Each listed property is read by name through reflection. nameof keeps the names in
            // step with the declarations, and all of these properties are strings, so the as-cast
            // yields either the value or null.
            var type = this.GetType();
            var properties = new List<string>
            {
                nameof(this.AgentDisplayName), nameof(this.ServiceName), nameof(this.Version), nameof(this.Module),
                nameof(this.AgentType), nameof(this.HostType), nameof(this.BaseUri), nameof(this.WorkFolder)
            };

            // OrganizationId and TenantName are required only when validateAllProperties is true;
            // otherwise they may stay null.
            if (validateAllProperties)
            {
                properties.Add(nameof(this.OrganizationId));
                properties.Add(nameof(this.TenantName));
            }

            foreach (var property in properties)
            {
                var result = Throw.IfNullOrEmpty<NullOrEmptyException>(type.GetProperty(property)
                    .GetValue(this, null) as string, property);

                // The first empty or missing property ends validation, so later properties and
                // checks are not reported in the same call.
                if (result.IsFailure)
                {
                    return (Result<BusinessException, Unit>)result.Failure;
                }
            }

            // The pattern accepts one or more words made of letters, digits, underscore, dot or
            // hyphen, separated by whitespace, up to 101 words. For example, "Billing Agent_2"
            // matches and "Billing/Agent" does not.
            var regexServiceNameResult =
                this.ServiceName.ValidateByRegex("^[A-Za-z0-9_.-]+(\\s+[A-Za-z0-9_.-]+){0,100}$");

            if (regexServiceNameResult.IsFailure)
            {
                return (Result<BusinessException, Unit>)regexServiceNameResult.Failure;
            }

            // The pattern looks for three dot-separated digit groups, such as 1.4.12.
            var regexVersionResult = this.Version.ValidateByRegex("(\\d+)\\.(\\d+)\\.(\\d+)");

            if (regexVersionResult.IsFailure)
            {
                return (Result<BusinessException, Unit>)regexVersionResult.Failure;
            }

            // The retained file count must fall within 0 to 5000; the default of 100 is inside
            // that range.
            var retainedFileCountLimitResult = Throw.IfOutOfRange<OutOfRangeException>(this.RetainedFileCountLimit, 0,
                5000, nameof(this.RetainedFileCountLimit));

            if (retainedFileCountLimitResult.IsFailure)
            {
                return (Result<BusinessException, Unit>)retainedFileCountLimitResult.Failure;
            }

            // The floor is 1024 * 1024 = 1,048,576 bytes, so the 10,485,760-byte default passes
            // while 512 * 1024 would fail.
            var fileSizeLimitBytesResult = Throw.IfLessThan<OutOfRangeException>(this.FileSizeLimitBytes,
                1024 * 1024,
                nameof(this.FileSizeLimitBytes));

            if (fileSizeLimitBytesResult.IsFailure)
            {
                return (Result<BusinessException, Unit>)fileSizeLimitBytesResult.Failure;
            }

            // WorkFolder is in the required list checked above, so this step only runs with a
            // non-empty path.
            var validateWorkFolder = this.ValidateWorkFolder();

            if (validateWorkFolder.IsFailure)
            {
                return (Result<BusinessException, Unit>)validateWorkFolder.Failure;
            }

            return Unit.Successful;
        }

        public string BaseUri { get; private set; }

        public string AgentDisplayName { get; private set; }

        public string ServiceName { get; private set; }

        public string Module { get; private set; }

        public string AgentType { get; private set; }

        public string HostType { get; private set; }

        public string Version { get; private set; }

        public string OrganizationId { get; private set; }

        public string TenantName { get; private set; }

        public IWebProxy WebProxy { get; private set; }

        /// <summary>
        /// These defaults match the defaults of SetLoggingFileConfig, so skipping that call gives
        /// the same limits.
        /// </summary>
        public int FileSizeLimitBytes { get; private set; } = 10 * 1024 * 1024;

        /// <summary>
        /// The three dynamic data lists stay null until the first matching Add call creates them.
        /// </summary>
        public List<DynamicData> HardwareDynamicData { get; private set; }

        public List<DynamicData> HostDynamicData { get; private set; }

        public List<DynamicData> MonitoringDynamicData { get; private set; }

        public LoggingLevelEnum LoggingLevelFile { get; private set; } = LoggingLevelEnum.Error;

        public int RetainedFileCountLimit { get; private set; } = 100;

        /// <summary>
        /// The default is a relative path, resolved against the process's current directory.
        /// </summary>
        public string WorkFolder { get; private set; } = "./";

        public AgentSDKOptions SetServerAddress(string baseUri)
        {
            this.BaseUri = baseUri;
            return this;
        }

        public AgentSDKOptions SetAgentDisplayName(string displayName)
        {
            this.AgentDisplayName = displayName;
            return this;
        }

        public AgentSDKOptions SetServiceName(string serviceName)
        {
            this.ServiceName = serviceName;
            return this;
        }

        public AgentSDKOptions SetModule(string moduleName)
        {
            this.Module = moduleName;
            return this;
        }

        public AgentSDKOptions SetAgentType(string agentType)
        {
            this.AgentType = agentType;
            return this;
        }

        public AgentSDKOptions SetHostType(string hostType)
        {
            this.HostType = hostType;
            return this;
        }

        public AgentSDKOptions SetVersion(string version)
        {
            this.Version = version;
            return this;
        }

        public AgentSDKOptions SetOrganizationId(string organizationId)
        {
            this.OrganizationId = organizationId;
            return this;
        }

        public AgentSDKOptions SetTenantName(string tenantName)
        {
            this.TenantName = tenantName;
            return this;
        }

        // 10MB file and max 100 files = 1GB when reach 100 files, exclude the oldest and keep the newer.
        public AgentSDKOptions SetLoggingFileConfig(
            int fileSizeLimitBytes = 10 * 1024 * 1024,
            LoggingLevelEnum loggingLevelFile = LoggingLevelEnum.Error,
            int retainedFileCountLimit = 100)
        {
            // All three values are overwritten on every call, so any argument left out resets to
            // its default rather than keeping an earlier value.
            this.FileSizeLimitBytes = fileSizeLimitBytes;
            this.LoggingLevelFile = loggingLevelFile;
            this.RetainedFileCountLimit = retainedFileCountLimit;
            return this;
        }

        public AgentSDKOptions SetWorkFolder(string workFolder)
        {
            this.WorkFolder = workFolder;
            return this;
        }

        public AgentSDKOptions SetProxy(IWebProxy webProxy)
        {
            this.WebProxy = webProxy;
            return this;
        }

        public AgentSDKOptions AddHardwareDynamicData(DynamicData dynamicData)
        {
            // The list is created on first use; later calls append to it, so duplicate entries are
            // kept.
            if (this.HardwareDynamicData == null)
            {
                this.HardwareDynamicData = new List<DynamicData>();
            }

            this.HardwareDynamicData.Add(dynamicData);

            return this;
        }

        public AgentSDKOptions AddRangeHardwareDynamicData(List<DynamicData> dynamicDataList)
        {
            if (this.HardwareDynamicData == null)
            {
                this.HardwareDynamicData = new List<DynamicData>();
            }

            this.HardwareDynamicData.AddRange(dynamicDataList);

            return this;
        }

        public AgentSDKOptions AddHostDynamicData(DynamicData dynamicData)
        {
            if (this.HostDynamicData == null)
            {
                this.HostDynamicData = new List<DynamicData>();
            }

            this.HostDynamicData.Add(dynamicData);

            return this;
        }

        public AgentSDKOptions AddRangeHostDynamicData(List<DynamicData> dynamicDataList)
        {
            if (this.HostDynamicData == null)
            {
                this.HostDynamicData = new List<DynamicData>();
            }

            this.HostDynamicData.AddRange(dynamicDataList);

            return this;
        }

        public AgentSDKOptions AddMonitoringDynamicData(params DynamicData[] dynamicDataList)
        {
            if (this.MonitoringDynamicData == null)
            {
                this.MonitoringDynamicData = new List<DynamicData>();
            }

            // Unlike the other Add methods, this one skips a null array, though the list is still
            // created.
            if (dynamicDataList != null)
            {
                this.MonitoringDynamicData.AddRange(dynamicDataList);
            }

            return this;
        }

        private Result<BusinessException, Unit> ValidateWorkFolder()
        {
            try
            {
                // The work folder itself must pass the access-control check before any path
                // beneath it is tested.
                var validateRootFolderExistence = this.WorkFolder.CheckAccessControl();

                if (validateRootFolderExistence.IsFailure)
                {
                    return (Result<BusinessException, Unit>)validateRootFolderExistence.Failure;
                }

                var sdkFolderPath = Path.Combine(this.WorkFolder, "AgentSDK", "settings");

                // Both settings paths are checked for length before any file exists, so a work
                // folder too deep for these names fails validation here.
                var sdkRemoteSettingsPathResult =
                    Path.Combine(sdkFolderPath, "sdk-remote-settings").CheckPathLength(true);

                if (sdkRemoteSettingsPathResult.IsFailure)
                {
                    return (Result<BusinessException, Unit>)sdkRemoteSettingsPathResult.Failure;
                }

                var sdkLocalSettingsPathResult =
                    Path.Combine(sdkFolderPath, "sdk-local-settings").CheckPathLength(true);

                if (sdkLocalSettingsPathResult.IsFailure)
                {
                    return (Result<BusinessException, Unit>)sdkLocalSettingsPathResult.Failure;
                }

                // An events file path is built from the literal timestamp pattern text and a GUID
                // in N form, which gives a name of fixed shape whose length is checked like the
                // settings paths.
                var sdkEventsPathResult = Path
                    .Combine(Path.Combine(this.WorkFolder, "events"), $"yyyyMMddTHH-mm-ss-fff-{Guid.Empty:N}.txt")
                    .CheckPathLength(true);

                if (sdkEventsPathResult.IsFailure)
                {
                    return (Result<BusinessException, Unit>)sdkEventsPathResult.Failure;
                }
            }
            catch (Exception e)
            {
                // Any exception from the checks above becomes a WorkFolderUnhandledException. Only
                // the message is kept; the original exception and its stack trace are not passed
                // on.
                return (Result<BusinessException, Unit>)new WorkFolderUnhandledException(e.Message);
            }

            return Unit.Successful;
        }
    }
}
