/*
 * Posts agent events to the server under v1/agentservices: a single event goes to /event and a
 * buffered batch to /events, and both convert the raw HTTP reply into an ApiResponse whose Success
 * flag callers check.
 */
using dalvaLin.Agent.SDK.Agent;
using dalvaLin.Agent.SDK.Common.Base;
using dalvaLin.Agent.SDK.Common.Helpers;
using dalvaLin.Agent.SDK.Modules.Event.Api.Options;
using dalvaLin.Agent.SDK.Modules.Event.Models;
using System.Net.Http;
using System.Threading.Tasks;

namespace dalvaLin.Agent.SDK.Modules.Event.Api;
internal class ApiEvent : BaseApi
{
    private string _apiUrl = "v1/agentservices";
    public ApiEvent(SDKConfigurator configuration, System.Func<HttpClient> httpClientFactory) : base(configuration, httpClientFactory)
    {
    }

    public async Task<ApiResponse> SendEvent(AgentSendEventOptions options)
    {
        var response = await PostHttp($"{_apiUrl}/event", options);
        return response.ToApiResponse();
    }

    /// <summary>
    /// Used by the buffer resend task; the request body wraps the list in EventList.
    /// </summary>
    public async Task<ApiResponse> SendBatchEvents(AgentSendEventsModel eventsModel)
    {
        var response = await PostHttp($"{_apiUrl}/events", eventsModel);
        return response.ToApiResponse();
    }
}
