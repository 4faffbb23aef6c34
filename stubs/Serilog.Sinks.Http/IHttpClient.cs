// Stand-in for Serilog.Sinks.Http (8.x): the HTTP client interface through which the sink posts
// its batches; 085's CustomHttpClient implements it to add its agent headers and proxy.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace Serilog.Sinks.Http
{
    /// <summary>
    /// Sends a batch of log events to the log server.
    /// </summary>
    public interface IHttpClient : IDisposable
    {
        /// <summary>
        /// Posts <paramref name="contentStream"/> (a UTF-8 JSON array of log events) to
        /// <paramref name="requestUri"/>.
        /// </summary>
        Task<HttpResponseMessage> PostAsync(string requestUri, Stream contentStream);
    }
}
