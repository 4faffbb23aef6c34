using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using JalvaTec.tormeTro.Host.Domain.DomainConnectionSettingsModule;
using JalvaTec.tormeTro.Host.Domain.SyncModule;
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

        [Fact]
        public void LdapSyncClients_QueueASyncAndReadItsStatus()
        {
            // The sync itself fails here (no directory and no LDAP-sync cache database on this
            // machine); its status is recorded and read back through the Status route.
            var domain = new DomainConnectionSettings("corp.test", "127.0.0.1", "reader", "secret") { Port = HostSetup.FreePort() };
            new SyncExecutionApiService().ForceSyncNow(domain, false);

            SyncExecutionInfo status = null;
            for (var i = 0; i < 100 && (status == null || !status.HasFinished()); i++)
            {
                Thread.Sleep(200);
                status = new SyncExecutionInfoApiService().GetAllSyncExecutionsInfo().FirstOrDefault(s => s.DomainName == "corp.test");
            }

            Assert.NotNull(status);
            Assert.Equal(SyncStatus.Failed, status.Status);
        }

        [Fact]
        public void CacheSyncQueue_TakesACacheTypeAndRefusesAnyOtherBody()
        {
            new CacheSyncExecutionApiService().QueueSync(CacheSyncType.CacheAccounts);

            var refused = Http.PostAsync("CacheSync/TaskQueue/", new StringContent("NoSuchCache", Encoding.UTF8, "text/plain")).Result;

            Assert.Equal(HttpStatusCode.InternalServerError, refused.StatusCode);
        }

        [Fact]
        public void RoutesNotServed_Are404()
        {
            Assert.Equal(HttpStatusCode.NotFound, Http.GetAsync("NoSuchRoute").Result.StatusCode);
            // {forceSync:bool} takes only a boolean.
            Assert.Equal(HttpStatusCode.NotFound, Http.PostAsync("Sync/ForceSyncNow/maybe", new StringContent("{}")).Result.StatusCode);
        }
    }
}
