/*
 * Wraps the server's agent-services endpoints for an agent that is already registered. Heartbeat
 * and start notification are PUT requests with no body, monitoring samples are POSTed, and
 * information updates are a PUT to the bare route. Every call goes through the inherited HTTP
 * helpers and turns the reply into an ApiResponse with ToApiResponse, so callers check Success and
 * Errors instead of handling raw HTTP. BuildAgentInformations builds the body for
 * UpdateAgentInformations, and AgentService calls the two in that order.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using dalvaLin.Agent.SDK.Agent;
using dalvaLin.Agent.SDK.Common.Base;
using dalvaLin.Agent.SDK.Common.Helpers;
using dalvaLin.Agent.SDK.Modules.Agent.Api.Options;
using dalvaLin.Agent.SDK.Modules.Agent.Services;
using dalvaLin.Agent.SDK.Setup;

namespace dalvaLin.Agent.SDK.Modules.Agent.Api
{
    internal class ApiAgent : BaseApi
    {
        /// <summary>
        /// Each route is this relative path with a suffix, so the heartbeat goes to
        /// "v1/agentservices/heartbeat".
        /// </summary>
        private readonly string _apiUrl = "v1/agentservices";

        internal ApiAgent(SDKConfigurator configuration, Func<HttpClient> httpClientFactory) : base(configuration, httpClientFactory)
        {
        }

        public async Task<ApiResponse> SendHeartbeat()
        {
            var response = await PutHttp(_apiUrl + "/heartbeat");
            return response.ToApiResponse();
        }
        
        public async Task<ApiResponse> NotifyToStart()
        {
            var response = await PutHttp(_apiUrl + "/notify-to-start");
            return response.ToApiResponse();
        }

        public async Task<ApiResponse> SendMonitoringData(AgentSendMonitoringDataOptions options)
        {
            var response = await PostHttp(_apiUrl + "/host-monitoring", options);
            return response.ToApiResponse();
        }
        
        public async Task<ApiResponse> UpdateAgentInformations(AgentUpdateInformationsOptions options)
        {
            // No suffix here, so the update is a PUT to "v1/agentservices" with the options as its
            // body.
            var response = await PutHttp(_apiUrl, options);
            return response.ToApiResponse();
        }
        
        /// <summary>
        /// Reads RAM, processor, disk and IP values from EnviromentSettings on every call, so each
        /// update carries the host state at that moment. The dynamic data lists are passed on by
        /// reference.
        /// </summary>
        public AgentUpdateInformationsOptions BuildAgentInformations(AgentSDKOptions agentOptions)
        {
            return new AgentUpdateInformationsOptions()
                .SetAgentVersion(agentOptions.Version)
                .SetSDKVersion(SDKService.GetVersion())
                .SetRamMemory(EnviromentSettings.Instance.GetRamMemory())
                .SetProcessor(EnviromentSettings.Instance.GetProcessor())
                .SetDisk(EnviromentSettings.Instance.GetDisk())
                .SetIpAddress(EnviromentSettings.Instance.GetIpAddress())
                .SetHostDynamicData(agentOptions.HostDynamicData)
                .SetHardwareDynamicData(agentOptions.HardwareDynamicData);
        }
    }
}
