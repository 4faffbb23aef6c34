/*
 * Fetches from v1/endpoints the set of server addresses the SDK uses and converts the raw HTTP
 * result into an ApiResponse carrying SDKEndpointsSettings.
 */
using dalvaLin.Agent.SDK.Agent;
using dalvaLin.Agent.SDK.Common.Base;
using dalvaLin.Agent.SDK.Common.Helpers;
using System.Net.Http;
using System.Threading.Tasks;

namespace dalvaLin.Agent.SDK.Modules.Endpoints.Api;
internal class ApiEndpoints : BaseApi
{
    private readonly string _apiUrl = "v1/endpoints";

    public ApiEndpoints(SDKConfigurator configuration, System.Func<HttpClient> httpClientFactory) : base(configuration, httpClientFactory)
    {

    }

    public async Task<ApiResponse<SDKEndpointsSettings>> GetEndpointsServerAddress()
    {
        var response = await GetHttp<SDKEndpointsSettings>(_apiUrl);
        return response.ToApiResponse();
    }
}
