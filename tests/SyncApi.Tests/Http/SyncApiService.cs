using JalvaTec.tormeTro.Host.DS.SyncApi;

namespace SyncApi.Tests.Http
{
    /// <summary>
    /// The Sync API service, started once on the host installation the way the service control
    /// manager (or mono-service) starts it: its OnStart serves on port 56566, where the 031 clients
    /// call it.
    /// </summary>
    public sealed class SyncApiService
    {
        public const string BaseAddress = "http://127.0.0.1:56566/JalvaTec/tormeTro/Host/";

        public SyncApiService()
        {
            new ApiService().Begin();
        }

        private sealed class ApiService : Service
        {
            public void Begin()
            {
                OnStart(null);
            }
        }
    }
}
