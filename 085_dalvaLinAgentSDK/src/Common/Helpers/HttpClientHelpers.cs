using System.Net.Http;
using System.Text;
using Newtonsoft.Json;

namespace dalvaLin.Agent.SDK.Common.Helpers
{
    internal static class HttpClientHelpers
    {
        /// <summary>
        /// The object as a UTF-8 JSON request body.
        /// </summary>
        public static HttpContent GetJsonBody(object data)
        {
            return new StringContent(JsonConvert.SerializeObject(data), Encoding.UTF8, "application/json");
        }
    }
}
