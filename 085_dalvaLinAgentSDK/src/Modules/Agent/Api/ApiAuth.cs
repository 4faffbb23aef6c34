/*
 * Registers the agent with the server and builds the registration body. RegisterAgent posts to
 * "v1/auth" through the anonymous helper and reads the reply as an AuthAgentModel holding the
 * token and module id. AgentService calls it only when no stored token exists.
 * BuildAgentRegisterOptions merges the caller's AgentSDKOptions with machine facts read from
 * EnviromentSettings and Environment.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using dalvaLin.Agent.SDK.Agent;
using dalvaLin.Agent.SDK.Common.Base;
using dalvaLin.Agent.SDK.Common.Helpers;
using dalvaLin.Agent.SDK.Modules.Agent.Api.Options;
using dalvaLin.Agent.SDK.Modules.Agent.Models;
using dalvaLin.Agent.SDK.Modules.Agent.Services;
using dalvaLin.Agent.SDK.Setup;

namespace dalvaLin.Agent.SDK.Modules.Agent.Api
{
    internal class ApiAuth : BaseApi
    {
        public ApiAuth(SDKConfigurator configuration, Func<HttpClient> httpClientFactory) : base(configuration,
            httpClientFactory)
        {
        }

        public async Task<ApiResponse<AuthAgentModel>> RegisterAgent(AgentRegisterOptions agentRegisterOptions)
        {
            var response = await PostAnonymousHttp<AuthAgentModel>("v1/auth", agentRegisterOptions);
            return response.ToApiResponse();
        }

        /// <summary>
        /// The .NET version is fixed to NetFull whatever runtime is running. The IP and MAC lists
        /// from EnviromentSettings are split and joined inside the setters. The host name comes
        /// from Environment.MachineName, not from the options.
        /// </summary>
        public AgentRegisterOptions BuildAgentRegisterOptions(AgentSDKOptions agentOptions)
        {
            return new AgentRegisterOptions()
                .SetDisplayName(agentOptions.AgentDisplayName)
                .SetServiceName(agentOptions.ServiceName)
                .SetAgentType(agentOptions.AgentType)
                .SetVersion(agentOptions.Version)
                .SetSDKVersion(SDKService.GetVersion())
                .SetModule(agentOptions.Module)
                .SetOrganizationId(agentOptions.OrganizationId)
                .SetTenantName(agentOptions.TenantName)
                .SetHostType(agentOptions.HostType)
                .SetMachineId(EnviromentSettings.Instance.GetMachineId())
                .SetHostName(Environment.MachineName)
                .SetIpAddress(EnviromentSettings.Instance.GetIpAddress())
                .SetMacAddress(EnviromentSettings.Instance.GetMacAddress())
                .SetOS(EnviromentSettings.Instance.GetOSName())
                .SetDotNetVersion(AgentDotNetVersionEnum.NetFull)
                .SetHostDynamicData(agentOptions.HostDynamicData)
                .SetDisk(EnviromentSettings.Instance.GetDisk())
                .SetProcessor(EnviromentSettings.Instance.GetProcessor())
                .SetRamMemory(EnviromentSettings.Instance.GetRamMemory())
                .SetHardwareDynamicData(agentOptions.HardwareDynamicData);
        }
    }
}
