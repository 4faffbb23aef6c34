using System;
using System.Net;
using System.Net.Http;
using System.Text;
using JalvaTec.tormeTro.Host.Infra.Framework.SyncApiHelper;
using tormeTro.Host.CacheSyncManager.Contracts;
using Xunit;

namespace SyncApi.Tests.Http
{
    [Collection(HostSetup.Collection)]
    public class SyncApiTests : IClassFixture<SyncApiService>
    {
        private static readonly HttpClient Http = new HttpClient { BaseAddress = new Uri(SyncApiService.BaseAddress) };

        [Fact]
        public void ConnectionTest_AnswersOne()
        {
            Assert.Equal("1", Http.GetStringAsync("Cache/Connection/TestConnection/").Result);
        }

        /// <summary>
        /// The 031 clients as 044 and 066 use them: a cache sync queued (a JSON request), then the
        /// sync executions read from the Status route (none have run on this host).
        /// </summary>
        [Fact]
        public void Clients_QueueACacheSyncAndReadTheSyncStatus()
        {
            new CacheSyncExecutionApiService().QueueSync(CacheSyncType.CacheAccounts);

            Assert.Empty(new SyncExecutionInfoApiService().GetAllSyncExecutionsInfo());
        }

        [Fact]
        public void CacheSyncQueue_RefusesABodyThatIsNoCacheType()
        {
            var refused = Http.PostAsync("CacheSync/TaskQueue/", new StringContent("NoSuchCache", Encoding.UTF8, "application/json")).Result;

            Assert.Equal(HttpStatusCode.InternalServerError, refused.StatusCode);
        }
    }
}
