/*
 * Fetches the agent's logging settings from v1/agentservices/logs and converts the raw HTTP reply
 * into an ApiResponse carrying the level and enabled flag.
 */
using dalvaLin.Agent.SDK.Agent;
using dalvaLin.Agent.SDK.Common.Base;
using dalvaLin.Agent.SDK.Common.Helpers;
using dalvaLin.Agent.SDK.Modules.Logs.Model;
using System.Net.Http;
using System.Threading.Tasks;

namespace dalvaLin.Agent.SDK.Modules.Logs.Api;
internal class ApiLog : BaseApi
{
    private string _apiUrl = "v1/agentservices";
    public ApiLog(SDKConfigurator configuration, System.Func<HttpClient> httpClientFactory) : base(configuration, httpClientFactory)
    {
    }

    public async Task<ApiResponse<LoggingConfigModel>> GetLogConfig()
    {
        var response = await GetHttp<LoggingConfigModel>($"{_apiUrl}/logs");
        return response.ToApiResponse();
    }
}
