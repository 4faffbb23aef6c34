/*
 * Fetches the agent's remote settings over HTTP, using the configuration and HttpClient factory
 * handed to the base API class.
 */
using System.Net.Http;
using System.Threading.Tasks;
using dalvaLin.Agent.SDK.Agent;
using dalvaLin.Agent.SDK.Common.Base;
using dalvaLin.Agent.SDK.Common.Helpers;

namespace dalvaLin.Agent.SDK.Modules.RemoteSettings
{
    internal class ApiRemoteSettings : BaseApi
    {
        private readonly string _apiUrl = "v1/agentservices";
        public ApiRemoteSettings(SDKConfigurator configuration, System.Func<HttpClient> httpClientFactory) :
            base(configuration, httpClientFactory)
        {
        }

        public async Task<ApiResponse<SDKRemoteSettings>> GetSettings()
        {
            // The relative path becomes v1/agentservices/settings, and ToApiResponse turns the raw
            // HTTP result into an ApiResponse that callers check for success.
            var response =  await GetHttp<SDKRemoteSettings>($"{_apiUrl}/settings");
            return response.ToApiResponse();
        }
    }
}
