// Stand-in for Serilog.Sinks.Http (8.x): the client used when the caller gives none, posting the
// batch as application/json over System.Net.Http.
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace Serilog.Sinks.Http.Private
{
    internal sealed class DefaultHttpClient : IHttpClient
    {
        private readonly HttpClient _httpClient = new HttpClient();

        public Task<HttpResponseMessage> PostAsync(string requestUri, Stream contentStream)
        {
            StreamContent content = new StreamContent(contentStream);
            content.Headers.ContentType = new MediaTypeHeaderValue("application/json") { CharSet = "utf-8" };
            return _httpClient.PostAsync(requestUri, content);
        }

        public void Dispose()
        {
            _httpClient.Dispose();
        }
    }
}
