using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using JalvaTec.tormeTro.Host.Infra.Framework.EnvironmentSettings.DatabaseSettingsModule;
using JalvaTec.tormeTro.Host.Infra.Framework.SyncApiHelper;
using Newtonsoft.Json.Linq;
using tormeTro.Host.CacheSyncManager.Contracts;
using Xunit;

namespace SyncApi.Tests.Http
{
    [Collection(HostSetup.Collection)]
    public class SyncApiTests : IClassFixture<SyncApiService>
    {
        /// <summary>
        /// One static client for all tests; relative routes resolve against the base address, whose
        /// trailing slash keeps the last segment "Host/" in each request path.
        /// </summary>
        private static readonly HttpClient Http = new HttpClient { BaseAddress = new Uri(SyncApiService.BaseAddress) };

        private readonly HostSetup _host;

        /// <summary>
        /// xUnit passes the collection's single HostSetup, the same instance other classes in the
        /// collection receive.
        /// </summary>
        public SyncApiTests(HostSetup host)
        {
            _host = host;
        }

        /// <summary>
        /// One column of a query on the Host 360 database, as text.
        /// </summary>
        private static string[] Host360Column(string sql)
        {
            // A new connection per call, built from the host's database settings rather than from
            // HostSetup, and disposed with the command once the rows are read.
            using (var connection = new SqlCeConnection(DatabaseSettings.Host360ConnectionString))
            using (var command = new SqlCeCommand(sql, connection))
            {
                connection.Open();
                var values = new List<string>();
                using (var reader = command.ExecuteReader())
                    while (reader.Read())
                        values.Add(Convert.ToString(reader.GetValue(0)));
                return values.ToArray();
            }
        }

        private static void WaitForThe360Sync(_360SyncApiService sync)
        {
            // Polls every 100 ms for at most 600 rounds, about 60 s, and returns quietly at the
            // limit, leaving the assertions to catch an unfinished sync; a sync already idle costs
            // no sleep.
            for (int i = 0; i < 600 && sync.IsProcessing().Result; i++)
                Thread.Sleep(100);
        }

        /// <summary>
        /// The 360 sync as 044 starts it through 027: a full sync brings the stand-in's
        /// enterprise into the Host 360 database; after the server removes bob, renames alice and
        /// adds carol and a group of both, one incremental sync carries all of it here.
        /// </summary>
        [Fact]
        public void _360Sync_FullThenIncrementalSyncFollowTheServer()
        {
            // One service object for both syncs, so the same IsProcessing flag is polled after
            // each start.
            var sync = new _360SyncApiService();

            // Success only says the start was accepted; the wait below is what lets the work
            // finish before the tables are read.
            Assert.True(sync.StartFullSync().Result.Success);
            WaitForThe360Sync(sync);

            Assert.Equal(new[] { "CORP" }, Host360Column("SELECT Name FROM UserDomains"));
            Assert.Equal(new[] { "FIN" }, Host360Column("SELECT Code FROM Accounts"));
            Assert.Equal(new[] { "alice", "bob" }, Host360Column("SELECT LogonName FROM Users ORDER BY LogonName"));
            Assert.Equal(new[] { "SN-0001" }, Host360Column("SELECT SerialNumber FROM Printers"));
            Assert.Equal(new[] { "No colour" }, Host360Column("SELECT Name FROM Policies"));
            // 2: Success, the legacy steps included.
            Assert.Equal(new[] { "2" }, Host360Column("SELECT Status FROM SyncExecutionInfo"));

            string users = _host.Cloud.DataPath("360", HostSetup.EnterpriseKey, "odata", "v1", "users.json");
            JArray server = JArray.Parse(File.ReadAllText(users));
            JObject bob = server.OfType<JObject>().Single(u => (string)u["LogonName"] == "bob");
            bob["Removed"] = true;
            // One UTC timestamp with milliseconds for every changed record, later than the full
            // sync, so the incremental sync has a newer UpdatedDate to find on each.
            string now = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss.fffZ");
            bob["UpdatedDate"] = now;
            JObject alice = server.OfType<JObject>().Single(u => (string)u["LogonName"] == "alice");
            alice["FullName"] = "Alice Cooper";
            alice["UpdatedDate"] = now;
            // The new user is a deep copy of the renamed one, so it keeps the same domain and new
            // UpdatedDate, then gets its own ID, logon, name and credential; ID 102 is the second
            // member the group file lists.
            JObject carol = (JObject)alice.DeepClone();
            carol["ID"] = 102;
            carol["LogonName"] = "carol";
            carol["FullName"] = "Carol";
            carol["Credential"] = JObject.Parse("{ \"PinCode\": \"4321\", \"PhysicalIdentifiers\": [] }");
            server.Add(carol);
            File.WriteAllText(users, server.ToString());
            File.WriteAllText(Path.Combine(Path.GetDirectoryName(users), "users-groups.json"), "[{ \"ID\": 200, \"Name\": \"Staff\", \"DomainID\": 1, \"UpdatedDate\": \"" + now +
                "\", \"Members\": [{ \"ID\": 100, \"LogonName\": \"alice\", \"DomainName\": \"CORP\" }, { \"ID\": 102, \"LogonName\": \"carol\", \"DomainName\": \"CORP\" }] }]");

            Assert.True(sync.StartSync().Result.Success);
            WaitForThe360Sync(sync);

            // Ordered by logon: the removed user is gone, the renamed one shows its new name, and
            // the added one follows.
            Assert.Equal(new[] { "Alice Cooper", "Carol" }, Host360Column("SELECT FullName FROM Users ORDER BY LogonName"));
            Assert.Equal(new[] { "alice", "carol" }, Host360Column("SELECT u.LogonName FROM UserGroupMemberships m JOIN Users u ON u.UserID = m.UserID ORDER BY u.LogonName"));
            // The printer was left unchanged on the server, so the incremental sync keeps it as
            // the full sync wrote it.
            Assert.Equal(new[] { "SN-0001" }, Host360Column("SELECT SerialNumber FROM Printers"));
            // A second execution row after the second sync, with the same status as the first.
            Assert.Equal(new[] { "2", "2" }, Host360Column("SELECT Status FROM SyncExecutionInfo"));
        }

        [Fact]
        public void ConnectionTest_AnswersOne()
        {
            // GetStringAsync throws on a non-success status, so a missing route fails at the call
            // rather than at the comparison.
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

        /// <summary>
        /// The {forceSync:bool} route as 031's client calls it ("/False"); a flag that is no
        /// boolean matches no route.
        /// </summary>
        [Fact]
        public void CacheSyncForceSyncNow_TakesOnlyABooleanFlag()
        {
            new CacheSyncExecutionApiService().ForceSyncNow(CacheSyncType.CacheAccounts, false);

            // The body names a valid cache type, so only the segment "maybe" decides the 404.
            var notFound = Http.PostAsync("CacheSync/ForceSyncNow/maybe", new StringContent("CacheAccounts", Encoding.UTF8, "application/json")).Result;
            Assert.Equal(HttpStatusCode.NotFound, notFound.StatusCode);
        }

        [Fact]
        public void CacheSyncQueue_RefusesABodyThatIsNoCacheType()
        {
            // Here the route matches, so a body naming no cache type is refused with a 500 rather
            // than a 404.
            var refused = Http.PostAsync("CacheSync/TaskQueue/", new StringContent("NoSuchCache", Encoding.UTF8, "application/json")).Result;

            Assert.Equal(HttpStatusCode.InternalServerError, refused.StatusCode);
        }
    }
}
