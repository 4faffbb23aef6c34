using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using CloudServices;
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO;
using JalvaTec.tormeTro.Host.Cache.Sync.Business;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.ManagerSync;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.ManagerSync.CredentialsSyncServices;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers.Entities;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers.JsonParsers;
using JalvaTec.tormeTro.Host.Cache.Sync.Service;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;
using Newtonsoft.Json.Linq;
using tormeTro.Host.CacheSyncManager.Contracts;
using Xunit;

namespace CacheSync.Tests
{
    /// <summary>
    /// One host for the run (the cache's and the host's data managers read the registry once per
    /// process) and the data-center stand-in on a free loopback port; each test seeds both anew.
    /// </summary>
    public sealed class CacheSyncFixture : IDisposable
    {
        public CacheSyncFixture()
        {
            Root = Path.Combine(Path.GetTempPath(), "cache-sync-" + Guid.NewGuid().ToString("N"));
            CacheSyncSite.Prepare(Root);
            Cloud = new CloudServer(Path.Combine(Root, "cloud"));
            Cloud.Start(0);
        }

        public string Root { get; }

        public CloudServer Cloud { get; }

        public string CloudData(params string[] parts)
        {
            return File.ReadAllText(Path.Combine(new[] { Root, "cloud", "ncws", "local" }.Concat(parts).ToArray()));
        }

        /// <summary>
        /// Seeds the host and the stand-in; with cloudUp false the host is pointed at a loopback
        /// port where nothing listens.
        /// </summary>
        public void Seed(bool cloudUp)
        {
            CacheSyncSite.WriteCloudData(Path.Combine(Root, "cloud"));
            CacheSyncSite.Seed(Root, "127.0.0.1:" + (cloudUp ? Cloud.Port : ClosedPort()));
        }

        private static int ClosedPort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public void Dispose()
        {
            Cloud.Dispose();
            try
            {
                Directory.Delete(Root, true);
            }
            catch (IOException)
            {
            }
        }
    }

    public class CacheSyncTests : IClassFixture<CacheSyncFixture>
    {
        private static readonly string InstallerSync = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "JalvaTec.tormeTro.Host.Cache.Sync.InstallerSync.exe");
        private readonly CacheSyncFixture _host;

        public CacheSyncTests(CacheSyncFixture host)
        {
            _host = host;
        }

        [Fact]
        public void InstallerSyncSendsTheUnsentDebitsAndReportsSuccess()
        {
            _host.Seed(cloudUp: true);

            Assert.Equal(0, CacheSyncSite.Run(_host.Root, InstallerSync));

            var debits = JArray.Parse(_host.CloudData("quotas", "debits.json"));
            Assert.Equal(new[] { "1", "2" }, debits.Select(d => (string)d["QuotaDebitID"]).OrderBy(id => id));
            Assert.Equal(CacheSyncSite.StrongName, ((JObject)JObject.Parse(_host.CloudData("quotas", "hosts.json"))).Properties().Single().Name);
            var accounts = JObject.Parse(_host.CloudData("quotas", "balances.json"))["AccountsList"];
            Assert.Equal("7", (string)accounts[0]["BalancesList"][0]["BalanceValue"]);
            Assert.Equal("3", (string)accounts[1]["BalancesList"][0]["BalanceValue"]);
            Assert.Equal(1, Convert.ToInt32(CacheSyncSite.Scalar(_host.Root, "SELECT COUNT(*) FROM LastQuotaId")));
        }

        [Fact]
        public void InstallerSyncWithTheDataCenterDownLeavesTheDebitsUnsent()
        {
            _host.Seed(cloudUp: false);

            Assert.Equal(1, CacheSyncSite.Run(_host.Root, InstallerSync));

            Assert.False(File.Exists(Path.Combine(_host.Root, "cloud", "ncws", "local", "quotas", "debits.json")));
            Assert.Equal(2, Convert.ToInt32(CacheSyncSite.Scalar(_host.Root, "SELECT COUNT(*) FROM QuotaDebits")));
            Assert.Equal("0", CacheSyncSite.Scalar(_host.Root, "SELECT Value FROM Parameters WHERE Name = 'DebitID'"));
        }

        [Fact]
        public void SyncServiceSendsTheDebitsAndMarksThemSent()
        {
            _host.Seed(cloudUp: true);

            new SyncQuotasDebits().SendDebitsToServer();

            Assert.Equal(2, JArray.Parse(_host.CloudData("quotas", "debits.json")).Count);
            Assert.Equal("2", CacheSyncSite.Scalar(_host.Root, "SELECT Value FROM Parameters WHERE Name = 'DebitID'"));
            Assert.Equal(0, Convert.ToInt32(CacheSyncSite.Scalar(_host.Root, "SELECT COUNT(*) FROM QuotaDebits")));
            // The balances the data center answered replace the cache's; bob is known there now.
            Assert.Equal(7, Convert.ToInt32(CacheSyncSite.Scalar(_host.Root, "SELECT PagesMono FROM SyncBalancesValues WHERE UserID = 100")));
            Assert.Equal(3, Convert.ToInt32(CacheSyncSite.Scalar(_host.Root, "SELECT PagesMono FROM SyncBalancesValues WHERE UserID = 101")));
            Assert.Equal(0, Convert.ToInt32(CacheSyncSite.Scalar(_host.Root, "SELECT COUNT(*) FROM UnsyncBalancesValues")));
        }

        [Fact]
        public void AnAccountWithACorporateAndAPersonalBalanceKeepsBoth()
        {
            _host.Seed(cloudUp: true);

            var balances = (AccountsBalances)new AccountsBalancesJsonParser().Parse(
                "{\"ObjectName\":\"CacheAccountsBalances\",\"AccountsList\":[" +
                "{\"AccountID\":100,\"DomainID\":\"10\",\"DomainName\":\"CORP\",\"BalancesList\":[" +
                "{\"IsCorporative\":\"True\",\"UnlimitedQuotas\":\"False\",\"BalanceValue\":10}," +
                "{\"IsCorporative\":\"False\",\"UnlimitedQuotas\":\"False\",\"BalanceValue\":4}]}]}");

            Assert.Equal(new[] { "True 10", "False 4" }, balances.BalancesValues.Select(b => b.IsCorporative + " " + b.PagesMono));
        }

        [Fact]
        public void ASyncRunFailingOnTheHostDatabaseLetsTheNextRunSendTheDebits()
        {
            _host.Seed(cloudUp: true);
            var service = new Service();
            MethodInfo synchronize = typeof(Service).GetMethod("Synchronize", BindingFlags.NonPublic | BindingFlags.Instance);
            string database = Path.Combine(_host.Root, "tormeTroHost.sdf");
            // The service's container reads the host database once, when the service starts.
            IoC.GetInstance();

            File.Move(database, database + ".away");
            try
            {
                synchronize.Invoke(service, null);
            }
            finally
            {
                File.Move(database + ".away", database);
            }
            synchronize.Invoke(service, null);

            Assert.Equal(2, JArray.Parse(_host.CloudData("quotas", "debits.json")).Count);
        }

        [Fact]
        public void CacheDomainsSyncFillsTheCacheFromTheServer()
        {
            _host.Seed(cloudUp: true);

            new CacheSynchronizationManager().ExecuteSync(CacheSyncType.CacheDomains, CancellationToken.None);

            Assert.Equal("LAB", CacheSyncSite.Scalar(_host.Root, "SELECT Name FROM Domains WHERE DomainID = 11"));
            Assert.Equal(7, Convert.ToInt32(CacheSyncSite.Scalar(_host.Root, "SELECT ControlIDValue FROM ControlUpdate WHERE ControlIdName = 'CacheDomains'")));
        }

        [Fact]
        public void AccountsGroupsSyncAddsANewGroupOnceBesideTheKnownOne()
        {
            _host.Seed(cloudUp: true);
            CacheSyncSite.Execute(CacheSyncSite.CacheConnectionString(_host.Root),
                "DELETE FROM DomainsGroups",
                "INSERT INTO DomainsGroups (DomainGroupID, Name, DomainID) VALUES (1, 'Staff', 10)");

            UpdateDB.Updade(new List<DomainGroup>
            {
                new DomainGroup { DomainGroupID = 1, Name = "Staff", Domain = new Domain { DomainID = 10 } },
                new DomainGroup { DomainGroupID = 2, Name = "Print", Domain = new Domain { DomainID = 10 } }
            }, 4);

            Assert.Equal(2, Convert.ToInt32(CacheSyncSite.Scalar(_host.Root, "SELECT COUNT(*) FROM DomainsGroups")));
        }

        [Fact]
        public void AForcedAccountsSyncWritesTheServersDataOfAKnownUser()
        {
            _host.Seed(cloudUp: true);

            UpdateDB.Updade(new UserList
            {
                ReleaseStorageQuota = new ReleaseStorageQuota { UserID = -1 },
                Users = new List<User> { new User { UserID = 100, LogonName = "ana", FullName = "Ana Souza", Email = "ana@corp.example", Domain = new Domain { DomainID = 10 }, GroupsList = new List<int>() } }
            }, 1);

            Assert.Equal("Ana Souza", CacheSyncSite.Scalar(_host.Root, "SELECT FullName FROM Users WHERE UserID = 100"));
        }

        [Fact]
        public void TheLegacyAccountsSyncWritesTheServersDataOfAKnownUser()
        {
            _host.Seed(cloudUp: true);
            File.WriteAllText(Path.Combine(_host.Root, "cloud", "ncws", "local", "data", "CacheAccounts_v520.json"),
                "{\"ObjectName\":\"CacheAccounts_v520\",\"LastId\":3,\"ListObjects\":{\"Updated\":[{\"AccountID\":100,\"LogonName\":\"ana\"," +
                "\"FullName\":\"Ana Souza\",\"Email\":\"ana@corp.example\",\"CostAccountID\":0,\"HasAliases\":\"False\",\"DomainID\":10,\"GroupsList\":[]}],\"Removed\":[]}}");

            new SyncCacheAccounts().GetCacheAccounts(false);

            Assert.Equal("Ana Souza", CacheSyncSite.Scalar(_host.Root, "SELECT FullName FROM Users WHERE UserID = 100"));
        }

        [Fact]
        public void AGroupNameWithAnApostropheStaysAsWrittenWhenItsObjectIsSavedAgain()
        {
            _host.Seed(cloudUp: true);
            CacheSyncSite.Execute(CacheSyncSite.CacheConnectionString(_host.Root), "DELETE FROM DomainsGroups");
            var group = new DomainGroup { DomainGroupID = 3, Name = "O'Neil", Domain = new Domain { DomainID = 10 } };

            new RepositorioAdoDomainGroup().Insert(group);
            new RepositorioAdoDomainGroup().Update(group);

            Assert.Equal("O'Neil", CacheSyncSite.Scalar(_host.Root, "SELECT Name FROM DomainsGroups WHERE DomainGroupID = 3"));
        }

        [Fact]
        public void AccountsSyncBringsTheUsersAddedSinceTheLastOne()
        {
            _host.Seed(cloudUp: true);

            new CacheSynchronizationManager().ExecuteSync(CacheSyncType.CacheAccounts, CancellationToken.None);

            Assert.Equal("carol", CacheSyncSite.Scalar(_host.Root, "SELECT LogonName FROM Users WHERE UserID = 102"));
        }

        [Fact]
        public void ACardMovedToAnotherUserLeavesItsFormerOwnerInTheCache()
        {
            _host.Seed(cloudUp: true);
            using (var connection = new SqlCeConnection(CacheSyncSite.CacheConnectionString(_host.Root)))
            {
                connection.Open();
                foreach (string sql in new[] { "DELETE FROM UsersPhysicalAccess", "INSERT INTO UsersPhysicalAccess (RawDataCode, UserID, ReaderTypeID, UnSyncCard) VALUES ('0012345678', 100, 1, 0)" })
                    using (var command = new SqlCeCommand(sql, connection))
                        command.ExecuteNonQuery();
            }

            // ana's card now belongs to bob; ana herself comes later in the same feed.
            new CredentialsSyncUtils().UpdateUsersCredentials(new List<UsersCredentials>
            {
                new UsersCredentials { UserID = 101, LogonName = "bob", DomainID = 10, IDCardList = new List<string> { "0012345678" } },
                new UsersCredentials { UserID = 100, LogonName = "ana", DomainID = 10, IDCardList = new List<string>() }
            });

            Assert.Equal(101, Convert.ToInt32(CacheSyncSite.Scalar(_host.Root, "SELECT UserID FROM UsersPhysicalAccess WHERE RawDataCode = '0012345678'")));
            Assert.Equal("ana", CacheSyncSite.Scalar(_host.Root, "SELECT LogonName FROM Users WHERE UserID = 100"));
        }

        [Fact]
        public void IntegratedDomainsSyncOnAHostThatNeverSavedThemCopiesNothing()
        {
            _host.Seed(cloudUp: true);
            using (var connection = new SqlCeConnection(CacheSyncSite.HostConnectionString(_host.Root)))
            using (var command = new SqlCeCommand("DELETE FROM Parameters WHERE ParameterName = 'IntegratedDomains'", connection))
            {
                connection.Open();
                command.ExecuteNonQuery();
            }

            new SyncIntegratedDomains().GetSyncIntegratedDomains();

            Assert.Equal(1, Convert.ToInt32(CacheSyncSite.Scalar(_host.Root, "SELECT COUNT(*) FROM Domains")));
        }

        [Fact]
        public void ASharedPrinterIsFoundOnItsOwnServer()
        {
            _host.Seed(cloudUp: true);
            CacheSyncSite.Execute(CacheSyncSite.CacheConnectionString(_host.Root),
                "DELETE FROM PrintersQueues",
                "DELETE FROM Machines",
                "INSERT INTO Machines (MachineID, MachineName) VALUES (1, 'SRV1')",
                "INSERT INTO Machines (MachineID, MachineName) VALUES (2, 'SRV2')",
                "INSERT INTO PrintersQueues (PrinterQueueID, PrinterDeviceID, MachineID, Name, ShareName, KeyIdentication) VALUES (1, 5, 1, 'hp', 'hp', '0')",
                "INSERT INTO PrintersQueues (PrinterQueueID, PrinterDeviceID, MachineID, Name, ShareName, KeyIdentication) VALUES (2, 6, 2, 'hp', 'hp', '0')");

            Assert.Equal(2, new RepositorioAdoPrinterQueue().RetrieveByShareNameAndServer("hp", "SRV2").PrinterQueueID);
        }

        [Fact]
        public void ACacheWithNoUsersGivesTheFirstNewUserAnId()
        {
            _host.Seed(cloudUp: true);
            CacheSyncSite.Execute(CacheSyncSite.CacheConnectionString(_host.Root), "DELETE FROM Users");

            Assert.Equal(0, new RepositorioAdoUser().RetrieveMaxId());
        }
    }
}
