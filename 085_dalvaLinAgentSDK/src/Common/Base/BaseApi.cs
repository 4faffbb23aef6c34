/*
 * Sends HTTP requests for the SDK's API clients and turns each reply or failure into a
 * QuickResponse. Each protected helper builds its request against Configuration.BaseUri and hands
 * it to one of the two SendHttp overloads as a lambda. SendHttp adds the tenant header and, unless
 * the call is anonymous, the agent-token header. It then sends the request through a client taken
 * from the factory. Any exception, whether from building, sending or reading the reply, is
 * returned as a response with one ApiError, so these helpers report failure through Errors rather
 * than by throwing.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using dalvaLin.Agent.SDK.Agent;
using dalvaLin.Agent.SDK.Common.Helpers;
using SharedErrorCodes = torrelio.SharedKernel.Exceptions.ErrorCodes;

namespace dalvaLin.Agent.SDK.Common.Base
{
    internal abstract class BaseApi
    {
        /// <summary>
        /// BaseUri, AgentToken and TenantName are read on every request, so changes to the
        /// configurator affect later calls.
        /// </summary>
        protected readonly SDKConfigurator Configuration;
        /// <summary>
        /// The factory is invoked once per send, so it decides whether clients are shared or new
        /// each time.
        /// </summary>
        private readonly Func<HttpClient> _httpClientFactory;

        protected BaseApi(SDKConfigurator configuration, Func<HttpClient> httpClientFactory)
        {
            Configuration = configuration;
            _httpClientFactory = httpClientFactory;
        }

        protected async Task<QuickResponse<T>> GetHttp<T>(string url)
        {
            return await SendHttp<T>(() =>
                new HttpRequestMessage(HttpMethod.Get, new Uri(Configuration.BaseUri, url)));
        }

        protected async Task<QuickResponse> PutHttp(string url)
        {
            return await SendHttp(() =>
                new HttpRequestMessage(HttpMethod.Put, new Uri(Configuration.BaseUri, url)));
        }

        protected async Task<QuickResponse> PutHttp(string url, object data)
        {
            return await SendHttp(() =>
                new HttpRequestMessage(HttpMethod.Put, new Uri(Configuration.BaseUri, url))
                {
                    Content = HttpClientHelpers.GetJsonBody(data)
                });
        }

        protected async Task<QuickResponse> PostHttp(string url, object data)
        {
            return await SendHttp(() =>
                new HttpRequestMessage(HttpMethod.Post, new Uri(Configuration.BaseUri, url))
                {
                    Content = HttpClientHelpers.GetJsonBody(data)
                });
        }

        protected async Task<QuickResponse<T>> PostHttp<T>(string url, object data)
        {
            return await SendHttp<T>(() =>
                new HttpRequestMessage(HttpMethod.Post, new Uri(Configuration.BaseUri, url))
                {
                    Content = HttpClientHelpers.GetJsonBody(data)
                });
        }

        /// <summary>
        /// Same as PostHttp&lt;T&gt;, except that the agent-token header is left out, for calls
        /// made before the agent has a token; the tenant header is still sent.
        /// </summary>
        protected async Task<QuickResponse<T>> PostAnonymousHttp<T>(string url, object data)
        {
            return await SendHttp<T>((() =>
                new HttpRequestMessage(HttpMethod.Post, new Uri(Configuration.BaseUri, url))
                {
                    Content = HttpClientHelpers.GetJsonBody(data)
                }), isAnonymous: true);
        }
        
        /// <summary>
        /// The request is created inside the try through the lambda, so a bad URI or a body that
        /// fails to serialize becomes an error response instead of an exception.
        /// </summary>
        private async Task<QuickResponse> SendHttp(Func<HttpRequestMessage> requestFunc) {
            try {
                HttpRequestMessage request = requestFunc.Invoke();
                request.Headers.Add("agent-token", Configuration.AgentToken);
                request.Headers.Add("tenant", Configuration.TenantName);

                return await QuickResponse.FromMessage(await _httpClientFactory.Invoke().SendAsync(request));
            } catch (Exception ex) {
                return new QuickResponse {
                    Errors = new List<ApiError> {
                        new ApiError {
                            ErrorMessage = GetRecursiveErrorMessage(ex),
                            ErrorCode = SharedErrorCodes.Unhandled.ToString()
                        }
                    }
                };
            }
        }

        private async Task<QuickResponse<T>> SendHttp<T>(Func<HttpRequestMessage> requestFunc, bool isAnonymous = false) {
            try {
                HttpRequestMessage request = requestFunc.Invoke();

                if (!isAnonymous)
                    request.Headers.Add("agent-token", Configuration.AgentToken);

                request.Headers.Add("tenant", Configuration.TenantName);

                return await QuickResponse<T>.FromMessage(await _httpClientFactory.Invoke().SendAsync(request));
            } catch (Exception ex) {
                return new QuickResponse<T> {
                    Errors = new List<ApiError> {
                        new ApiError {
                            // Unlike the non-generic overload, this code string comes from the
                            // hash code of SharedErrorCodes.Unhandled.
                            ErrorMessage = GetRecursiveErrorMessage(ex),
                            ErrorCode = SharedErrorCodes.Unhandled.GetHashCode().ToString()
                        }
                    }
                };
            }
        }

        /// <summary>
        /// Walks the InnerException chain outward to inward. For example, "A" wrapping "B" gives "A
        /// --- B", and a null ex gives an empty string.
        /// </summary>
        protected string GetRecursiveErrorMessage(Exception ex, string delimeter = " --- ")
        {
            string result = string.Empty;
            Exception currentException = ex;
            while (currentException != null)
            {
                // The delimiter goes only between messages. If the messages so far are all empty,
                // nothing is added before the next one.
                if (!string.IsNullOrEmpty(result))
                    result += delimeter;

                result += currentException.Message;
                currentException = currentException.InnerException;
            }

            return result;
        }
    }
}
