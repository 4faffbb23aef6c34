using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace dalvaLin.Agent.SDK.Common.Helpers
{
    /// <summary>
    /// Raw outcome of one HTTP call: the status and body, and the errors when the call failed.
    /// </summary>
    internal class QuickResponse
    {
        public HttpStatusCode StatusCode { get; set; }

        public string Content { get; set; }

        public List<ApiError> Errors { get; set; }

        /// <summary>
        /// Reads the body; a status outside 2xx becomes the errors of the body
        /// (<c>{"errors":[{"errorCode":..,"errorMessage":..}]}</c> or a bare list), or a single error
        /// holding the status code and the body when the body carries none.
        /// </summary>
        public static async Task<QuickResponse> FromMessage(HttpResponseMessage message)
        {
            var response = new QuickResponse();
            await response.Read(message);
            return response;
        }

        protected async Task Read(HttpResponseMessage message)
        {
            using (message)
            {
                StatusCode = message.StatusCode;
                Content = message.Content == null ? string.Empty : await message.Content.ReadAsStringAsync();
                if (!message.IsSuccessStatusCode)
                {
                    Errors = ReadErrors(Content);
                    if (Errors == null || !Errors.Any())
                    {
                        Errors = new List<ApiError>
                        {
                            new ApiError
                            {
                                ErrorCode = ((int)message.StatusCode).ToString(),
                                ErrorMessage = string.IsNullOrWhiteSpace(Content) ? message.ReasonPhrase : Content
                            }
                        };
                    }
                }
            }
        }

        private static List<ApiError> ReadErrors(string content)
        {
            try
            {
                var token = JToken.Parse(content);
                if (token is JObject body)
                {
                    token = body.Properties()
                        .FirstOrDefault(p => string.Equals(p.Name, "errors", System.StringComparison.OrdinalIgnoreCase))?.Value;
                }
                return token is JArray ? token.ToObject<List<ApiError>>() : null;
            }
            catch (JsonException)
            {
                return null;
            }
        }

        public ApiResponse ToApiResponse()
        {
            return new ApiResponse { Errors = Errors };
        }
    }

    /// <summary>
    /// As <see cref="QuickResponse"/>, with the body of a successful call read as JSON into Data.
    /// </summary>
    internal class QuickResponse<T> : QuickResponse
    {
        public T Data { get; set; }

        public new static async Task<QuickResponse<T>> FromMessage(HttpResponseMessage message)
        {
            var response = new QuickResponse<T>();
            await response.Read(message);
            if (response.Errors == null && !string.IsNullOrWhiteSpace(response.Content))
            {
                response.Data = JsonConvert.DeserializeObject<T>(response.Content);
            }
            return response;
        }

        public new ApiResponse<T> ToApiResponse()
        {
            return new ApiResponse<T> { Errors = Errors, Data = Data };
        }
    }
}
