using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Serilog.Sinks.Http;

namespace dalvaLin.Agent.SDK.Common.Helpers
{
    /// <summary>
    /// Client of the HTTP log sink: posts each batch as JSON with the agent-token and tenant headers
    /// the API calls carry, through the configured proxy.
    /// </summary>
    internal class CustomHttpClient : IHttpClient
    {
        private readonly HttpClient _httpClient;

        public CustomHttpClient(string agentToken, string tenantName, IWebProxy webProxy)
        {
            _httpClient = new HttpClient(new HttpClientHandler { Proxy = webProxy }, true);
            _httpClient.DefaultRequestHeaders.Add("agent-token", agentToken);
            _httpClient.DefaultRequestHeaders.Add("tenant", tenantName);
        }

        public Task<HttpResponseMessage> PostAsync(string requestUri, Stream contentStream)
        {
            var content = new StreamContent(contentStream);
            content.Headers.ContentType = new MediaTypeHeaderValue("application/json") { CharSet = "utf-8" };
            return _httpClient.PostAsync(requestUri, content);
        }

        public void Dispose()
        {
            _httpClient.Dispose();
        }
    }
}
