using System.IO;
using System.Linq;
using JalvaTec.tormeTro.Host.Infra.Framework.EnvironmentSettings.DatabaseSettingsModule;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using tormeTro.Host.Infra.Settings.Api;
using tormeTro.Host.Infra.Settings.Api.Models;
using Xunit;

namespace CachePolicies.Tests
{
    /// <summary>
    /// The printers' calls to the cache policies service, over HTTP, against the installed host of
    /// <see cref="CacheServiceHost"/>. Each quota test reads the balance before it acts, so the
    /// tests hold in any order.
    /// </summary>
    public class CachePoliciesTests : IClassFixture<CacheServiceHost>
    {
        private readonly CacheServiceHost _host;

        public CachePoliciesTests(CacheServiceHost host)
        {
            _host = host;
        }

        private JObject Authenticate(string type, string data)
        {
            string authentication = JsonConvert.SerializeObject(new { authenticationType = type, encryptSerialization = false, authenticationData = new[] { data } });
            return JObject.Parse(_host.Post("Authentication/AuthenticateUser", CacheServiceHost.PrinterSerial, authentication));
        }

        [Fact]
        public void PinAndCardAuthenticateTheirUsers()
        {
            JObject pin = Authenticate("PIN", CacheServiceHost.Pin);
            JObject card = Authenticate("ProximityCard", CacheServiceHost.Card);

            Assert.Equal("success", (string)pin["result"]);
            Assert.Equal(CacheServiceHost.PinUser, (string)pin["userInfo"]["logon"]);
            Assert.Equal(CacheServiceHost.Domain, (string)pin["userInfo"]["domain"]);
            Assert.Equal(CacheServiceHost.CardUser, (string)card["userInfo"]["logon"]);
        }

        [Fact]
        public void WrongPinIsRefused()
        {
            JObject result = Authenticate("PIN", "0000");

            Assert.Equal("Access_Error", (string)result["objectName"]);
            Assert.Equal(1001001, (int)result["errorId"]);
        }

        [Fact]
        public void CardOfAUserTheCacheNoLongerHoldsIsRefused()
        {
            JObject result = Authenticate("ProximityCard", CacheServiceHost.CardOfNoUser);

            Assert.Equal("Access_Error", (string)result["objectName"]);
            Assert.Equal(1001001, (int)result["errorId"]);
        }

        [Fact]
        public void JobIsAuthorizedAgainstTheQuotaAndDebited()
        {
            int before = _host.CorporativePages(100);

            JObject result = JObject.Parse(_host.Post("Authorization/GetJobsAuthorizations", CacheServiceHost.PrinterSerial,
                CacheServiceHost.Credential(CacheServiceHost.PinUser), CacheServiceHost.Jobs(1), "0"));

            Assert.Equal("success", (string)result["jobAuthorizationStatus"]);
            Assert.Equal("allowed", (string)result["jobAuthorizationList"][0]["policyAllowance"]);
            Assert.Equal(before - 1, (int)result["corporateActualQuota"]["pagesBalance"]);
            Assert.Equal(before - 1, _host.CorporativePages(100));
        }

        [Fact]
        public void DebitLowersTheQuota()
        {
            int before = _host.CorporativePages(100);

            JObject result = JObject.Parse(_host.Post("Quota/DebitJob", CacheServiceHost.PrinterSerial,
                CacheServiceHost.Credential(CacheServiceHost.PinUser), CacheServiceHost.Jobs(2), "0"));

            Assert.Equal("success", (string)result["status"]);
            Assert.Equal(before - 2, (int)result["corporativeBalance"]["pagesBalance"]);
            Assert.Equal(before - 2, _host.CorporativePages(100));
        }

        [Fact]
        public void OverQuotaJobIsRefused()
        {
            int before = _host.CorporativePages(100);

            JObject result = JObject.Parse(_host.Post("Authorization/GetJobsAuthorizations", CacheServiceHost.PrinterSerial,
                CacheServiceHost.Credential(CacheServiceHost.PinUser), CacheServiceHost.Jobs(before + 1), "0"));

            Assert.Equal("quotasExceeded", (string)result["jobAuthorizationStatus"]);
            Assert.Equal("denied", (string)result["jobAuthorizationList"][0]["policyAllowance"]);
            Assert.Equal(before, _host.CorporativePages(100));
        }

        [Fact]
        public void ABatchWithADeniedJobBesideANotifiedOneIsNotASuccess()
        {
            // For ana's print jobs: a notice without actions on every job, a denial over 5 pages.
            _host.ExecuteOnCache(
                "INSERT INTO Policies (PolicyID, PolicyName, JobTypeID, PolicyType, PolicyMessageID, Enabled) VALUES (2, 'Notice', 1, 0, 1, 1)",
                "INSERT INTO Policies (PolicyID, PolicyName, JobTypeID, PolicyType, PolicyMessageID, Enabled) VALUES (3, 'Pages', 1, 0, 1, 1)",
                "INSERT INTO PoliciesBehaviorsParameters (PolicyBehaviorParameterID, PolicyBehaviorID, PolicyBehaviorValue, PolicyID) VALUES (2, 1, 0, 2)",
                "INSERT INTO PoliciesBehaviorsParameters (PolicyBehaviorParameterID, PolicyBehaviorID, PolicyBehaviorValue, PolicyID) VALUES (3, 3, 0, 2)",
                "INSERT INTO PoliciesBehaviorsParameters (PolicyBehaviorParameterID, PolicyBehaviorID, PolicyBehaviorValue, PolicyID) VALUES (4, 5, 0, 3)",
                "INSERT INTO PoliciesFeaturesParameters (PolicyFeatureParameterID, PolicyID, PolicyFeatureID, PolicyCompareTypeID, Value, OperatorType, [Order]) VALUES (2, 3, 3, 4, '5', 0, 1)",
                "INSERT INTO PoliciesMember (PolicyMemberID, PolicyID, ObjectID, PolicyMemberType) VALUES (2, 2, 100, 1)",
                "INSERT INTO PoliciesMember (PolicyMemberID, PolicyID, ObjectID, PolicyMemberType) VALUES (3, 3, 100, 1)");
            try
            {
                JObject jobs = JObject.Parse(CacheServiceHost.Jobs(1));
                JToken large = JObject.Parse(CacheServiceHost.Jobs(6))["jobs"][0];
                large["jobId"] = 2;
                ((JArray)jobs["jobs"]).Add(large);

                JObject result = JObject.Parse(_host.Post("Authorization/GetJobsAuthorizations", CacheServiceHost.PrinterSerial,
                    CacheServiceHost.Credential(CacheServiceHost.PinUser), jobs.ToString(), "0"));

                Assert.Equal(new[] { "allowed", "denied" }, result["jobAuthorizationList"].Select(job => (string)job["policyAllowance"]));
                Assert.Equal("policyIssues", (string)result["jobAuthorizationStatus"]);
            }
            finally
            {
                _host.ExecuteOnCache("DELETE FROM PoliciesMember WHERE PolicyID > 1", "DELETE FROM PoliciesFeaturesParameters WHERE PolicyID > 1",
                    "DELETE FROM PoliciesBehaviorsParameters WHERE PolicyID > 1", "DELETE FROM Policies WHERE PolicyID > 1");
            }
        }

        [Fact]
        public void AJobIsCancelledOnAHostThatHoldsNoQuotaSettings()
        {
            _host.ExecuteOnCache("DELETE FROM QuotaInfo", "INSERT INTO QuotaDebits (DebitID, QuotaType, PagesMono, ObjectID, DebitDate) VALUES (7001, 1, 1, 100, GETDATE())");
            try
            {
                Assert.Equal("", _host.Post("Authorization/CancelJob", CacheServiceHost.PrinterSerial, "7001", CacheServiceHost.Jobs(1)));
            }
            finally
            {
                _host.ExecuteOnCache(CacheServiceHost.QuotaInfoRow);
            }
        }

        [Fact]
        public void AJoiningHostReadsTheInstallSettingsThroughTheSettingsApi()
        {
            HostInstallSettingsModel settings = new HostSettingsApi("localhost").GetHostSettings();

            Assert.Equal(Path.Combine(_host.Root, "work"), settings.Workfolder);
            Assert.Equal(((int)DatabaseSettings.HostCacheDatabaseProviderType).ToString(), settings.CacheDatabaseProviderType);
            Assert.Contains("tormeTroHostCache.sdf", settings.CacheConnectionString);
        }
    }
}
