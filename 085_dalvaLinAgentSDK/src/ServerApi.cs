/*
 * Groups the server endpoint clients (agent, auth, logs, events, endpoints and remote settings)
 * behind one object and creates each client on first access from the stored configuration. Every
 * client receives a delegate rather than an HttpClient. The delegate is either a caller-supplied
 * factory or GetInternalHttpClient, which builds one HttpClient per ServerApi using the configured
 * proxy and returns that same instance on later calls. Clients created from the same ServerApi
 * therefore share one HttpClient unless a factory is injected.
 */
namespace dalvaLin.Agent.SDK
{
    using System;
    using System.Net.Http;
    using System.Threading;
    using dalvaLin.Agent.SDK.Agent;
    using dalvaLin.Agent.SDK.Modules.Agent.Api;
    using dalvaLin.Agent.SDK.Modules.Endpoints.Api;
    using dalvaLin.Agent.SDK.Modules.Event.Api;
    using dalvaLin.Agent.SDK.Modules.Logs.Api;
    using dalvaLin.Agent.SDK.Modules.RemoteSettings;

    // Wrapper of ServerApi. Must not contain any logic. Only creational.
    internal class ServerApi
    {
        private readonly Func<HttpClient> _httpClientFactory;
        private Lazy<HttpClient> _httpClient;
        private ApiAgent _agent;
        private ApiLog _log;
        private ApiRemoteSettings _remoteSettings;
        private ApiEvent _event;
        /// <summary>
        /// Both constructors overwrite this default with the configuration passed in.
        /// </summary>
        private readonly SDKConfigurator _configuration = new SDKConfigurator();
        private ApiAuth _auth;
        private ApiEndpoints _endpoints;

        /// <summary>
        /// Each property builds its client on the first read and caches it in the backing field, so
        /// later reads return the same object.
        /// </summary>
        public ApiAgent Agent => this._agent ?? (this._agent =
            new ApiAgent(this._configuration, this.HttpClientFactoryOrInstance()));

        public ApiAuth Auth => this._auth ?? (this._auth =
            new ApiAuth(this._configuration, this.HttpClientFactoryOrInstance()));

        public ApiLog Log => this._log ?? (this._log =
            new ApiLog(this._configuration, this.HttpClientFactoryOrInstance()));

        public ApiEvent Event => this._event ?? (this._event =
            new ApiEvent(this._configuration, this.HttpClientFactoryOrInstance()));

        public ApiEndpoints Endpoints => this._endpoints ?? (this._endpoints =
            new ApiEndpoints(this._configuration, this.HttpClientFactoryOrInstance()));

        public ApiRemoteSettings RemoteSettings => this._remoteSettings ?? (this._remoteSettings =
            new ApiRemoteSettings(this._configuration, this.HttpClientFactoryOrInstance()));

        /// <summary>
        /// Instance a new ServerApi using the configuration
        /// </summary>
        /// <param name="configuration">Configuration that provides a instance of HttpClient using SDKConfigurator.CreateHttpClient. </param>
        public ServerApi(SDKConfigurator configuration)
        {
            // A call with only a configuration binds to this constructor rather than the one with
            // the optional parameter. No factory is stored in that case, so the internal
            // HttpClient is used.
            this._configuration = configuration;
        }

        /// <summary>
        /// Instance a new ServerApi using the configuration and HttpClient
        /// </summary>
        /// <param name="configuration">Configuration that provides a instance of HttpClient using SDKConfigurator.CreateHttpClient. </param>
        /// <param name="httpClientFactory">Factory to create the HttpClient being used in the current instance</param>
        public ServerApi(SDKConfigurator configuration, Func<HttpClient> httpClientFactory = null)
        {
            this._configuration = configuration;
            this._httpClientFactory = httpClientFactory;
        }

        protected Func<HttpClient> HttpClientFactoryOrInstance()
        {
            // Returns a method group, not a client; the client is only produced when the API
            // object invokes the delegate.
            return this._httpClientFactory ?? this.GetInternalHttpClient;
        }

        private HttpClient GetInternalHttpClient()
        {
            // This fast path skips locking once the client exists. The same check is repeated
            // inside the lock, so two threads racing here create only one client.
            if (this._httpClient != null && this._httpClient.IsValueCreated)
            {
                return this._httpClient.Value;
            }

            lock (this)
            {
                if (this._httpClient != null && this._httpClient.IsValueCreated)
                {
                    return this._httpClient.Value;
                }

                // The handler takes its proxy from the configuration. Passing true below makes the
                // HttpClient dispose this handler when the client itself is disposed.
                var httpClientHandler = new HttpClientHandler { Proxy = this._configuration.WebProxy };

                this._httpClient =
                    new Lazy<HttpClient>(() => new HttpClient(httpClientHandler, true),
                        LazyThreadSafetyMode.ExecutionAndPublication);

                // Reading Value here creates the client immediately, so IsValueCreated is true for
                // every later call and the fast path above applies.
                return this._httpClient.Value;
            }
        }
    }
}
