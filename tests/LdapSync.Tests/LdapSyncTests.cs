/*
 * Runs the LDAP sync stack end to end against a real slapd directory and a local cloud server.
 * Both are held by LdapSyncHosts, a class fixture shared by every test in LdapSyncTests. The
 * constructor builds the services by hand over the process-wide host and LDAP sync cache databases
 * from HostEnvironment. The sync test drives sender, manager and committer in a fixed order,
 * twice. It checks the cache through units of work and reads the batches the cloud server wrote to
 * its data folder. The other tests call DomainConnectionSettingsService directly for connection
 * checks and the OU search. Databases, directory and server data persist across tests, so a test
 * may meet state left by another.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using CloudServices;
using JalvaTec.tormeTro.Common.Metadata.UsersSync;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserDomainRulesModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserDomainsModule;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api;
using JalvaTec.tormeTro.Host._360.Infra.Framework._360ApiHelper;
using JalvaTec.tormeTro.Host._360.LdapSync.Application;
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Entities;
using JalvaTec.tormeTro.Host._360.LdapSync.Infra.Data.EF;
using JalvaTec.tormeTro.Host._360.LdapSync.Infra.Data.EF.Common;
using JalvaTec.tormeTro.Host._360.LdapSync.Infra.Data.File;
using JalvaTec.tormeTro.Host._360.LdapSync.Infra.Framework.LdapSearcher;
using JalvaTec.tormeTro.Host.Domain.DatabaseConfigurationModule;
using JalvaTec.tormeTro.Host.Domain.DomainConnectionSettingsModule;
using JalvaTec.tormeTro.Host.Domain.ServerConfigurationModule;
using JalvaTec.tormeTro.Host.Domain.SyncModule;
using JalvaTec.tormeTro.Host.Infra.Data.EF.HostContextModule.Common;
using JalvaTec.tormeTro.Host.Infra.Data.EF.HostContextModule.DomainConnectionSettingsModule;
using JalvaTec.tormeTro.Host.Infra.Data.EF.HostContextModule.SyncExecutionInfoModule;
using JalvaTec.tormeTro.Host.Infra.EFManager;
using Newtonsoft.Json.Linq;
using tormeTro.Host.Antares.Application.Agents;
using tormeTro.Host.Antares.Infra.Framework.AgentsSDK;
using Xunit;
using User = JalvaTec.tormeTro.Host._360.LdapSync.Domain.Entities.User;
using HostParametersRepository = JalvaTec.tormeTro.Host.Infra.Data.EF.HostContextModule.ParametersModule.ParametersRepository;

namespace LdapSync.Tests
{
    /// <summary>
    /// The slapd directory and the cloud stand-in (NSU import API) shared by the tests.
    /// </summary>
    public sealed class LdapSyncHosts : IDisposable
    {
        /// <summary>
        /// This is the only key written to the cloud's enterprises.json. The writer and sender are
        /// given it, and every .nsu file sent is asserted to carry it.
        /// </summary>
        public const string EnterpriseKey = "ldap-sync-test-enterprise";

        public LdapSyncHosts()
        {
            // Init is idempotent under its lock, so the call on the next line returns the same
            // root rather than building a second one.
            HostEnvironment.Init();
            Slapd = new Slapd();
            string data = Path.Combine(HostEnvironment.Init(), "cloud");
            Directory.CreateDirectory(Path.Combine(data, "nsu"));
            // The key holds no quotes or backslashes, so plain concatenation yields the valid JSON
            // array ["ldap-sync-test-enterprise"].
            File.WriteAllText(Path.Combine(data, "nsu", "enterprises.json"), "[\"" + EnterpriseKey + "\"]");
            Cloud = new CloudServer(data);
            // With 0 passed, the tests never assume a port; they read it back through Cloud.Port
            // and Cloud.BaseAddress.
            Cloud.Start(0);
        }

        public Slapd Slapd { get; }

        public CloudServer Cloud { get; }

        public void Dispose()
        {
            // The cloud server is disposed before slapd, and each releases its own folder or
            // process.
            Cloud.Dispose();
            Slapd.Dispose();
        }
    }

    public class LdapSyncTests : IClassFixture<LdapSyncHosts>
    {
        private const string DomainName = "example.org";

        private readonly LdapSyncHosts _hosts;
        private readonly LdapSyncCacheUnitOfWorkFactory _cache;
        private readonly HostUnitOfWorkFactory _host;
        private readonly DomainConnectionSettingsService _domainConnectionSettingsService;
        private readonly LdapSynchronizationManager _manager;
        private readonly DataCenterSynchronizationSender _sender;
        private readonly SynchronizationCommitter _committer;

        /// <summary>
        /// The services bound as the host's IoC binds them (030 ConfigureLdapSync), over the test
        /// databases and with the NSU server address pointed at the stand-in.
        /// </summary>
        public LdapSyncTests(LdapSyncHosts hosts)
        {
            _hosts = hosts;
            // One ambient locator is shared by every repository in both factories, so each
            // repository finds the DbContext of whatever scope the current unit of work opened.
            var ambient = new AmbientDbContextLocator();
            // The cache factory and its account, group and user repositories share this one
            // ParametersRepository. The host factory gets the host's own ParametersRepository
            // through the HostParametersRepository alias.
            var parameters = new ParametersRepository(ambient);
            _cache = new LdapSyncCacheUnitOfWorkFactory(
                new DbContextScopeFactory(new LdapSyncCacheDbContextFactory(HostEnvironment.LdapSyncCacheConnectionString, DatabaseProviderType.MicrosoftSQLCompactEdition)),
                parameters, new DomainsRepository(ambient), new AccountsRepository(ambient, parameters), new GroupsRepository(ambient, parameters),
                new UsersRepository(ambient, parameters), new GroupUserMembershipRepository(ambient), new SyncFileBatchesRepository(ambient));
            _host = new HostUnitOfWorkFactory(
                new DbContextScopeFactory(new HostDbContextFactory(HostEnvironment.HostConnectionString, DatabaseProviderType.MicrosoftSQLCompactEdition)),
                new SyncExecutionInfoRepository(ambient), new DomainConnectionSettingsRepository(ambient), new HostParametersRepository(ambient));

            // The server address is the loopback address with the cloud's actual port, so
            // NsuAPI360ServerAddress below points at the local server.
            var serverSettings = ServerSettings.GetLocalInstance(false, "127.0.0.1:" + hosts.Cloud.Port);
            // This exact string is given to the writer, the result repositories and the sender.
            // The test builds the .nsu folder path the same way, with the domain name appended.
            var syncWorkFolder = HostEnvironment.WorkFolder + "\\Sync";
            var agents = new AgentsSdkManager(new AgentsSdkLegacyService(hosts.Cloud.BaseAddress));
            var executionInfos = new SyncExecutionInfoService(_host);
            var accountsResults = new AccountsSyncResultRepository(syncWorkFolder);
            var groupsResults = new GroupsSyncResultRepository(syncWorkFolder);
            var usersResults = new UsersSyncResultRepository(syncWorkFolder);
            // The one writer is shared by the manager, sender and committer. The three result
            // repositories go to both the writer and the committer, so all of them read and write
            // the same result files.
            var writer = new LdapSyncResultWriter(LdapSyncHosts.EnterpriseKey, syncWorkFolder, accountsResults, groupsResults, usersResults,
                _cache, executionInfos, new NoUserDomainRules());
            var syncFiles = new SyncFilesApiService(new SyncFilesApi(serverSettings.NsuAPI360ServerAddress));
            var accounts = new AccountsSynchronizationService(_cache, new AccountsLdapSearcher(), agents);
            var groups = new GroupsSynchronizationService(_cache, new GroupsLdapSearcher(), agents);
            var users = new UsersSynchronizationService(_cache, new UsersLdapSearcher(), agents);

            _domainConnectionSettingsService = new DomainConnectionSettingsService(_host, null);
            _sender = new DataCenterSynchronizationSender(LdapSyncHosts.EnterpriseKey, "ldap-sync-test-host", syncWorkFolder,
                _cache, executionInfos, syncFiles, writer, agents);
            // The manager gets the same sender instance the test calls directly, plus a status
            // service over the same NSU address.
            _manager = new LdapSynchronizationManager(_cache, _host, accounts, groups, users, writer, _sender,
                new DataCenterStatusService(LdapSyncHosts.EnterpriseKey, new FileInputStatusApiService(new FilesInputStatusControllerApi(serverSettings.NsuAPI360ServerAddress))),
                executionInfos, agents);
            _committer = new SynchronizationCommitter(_cache, executionInfos, syncFiles, accounts, groups, users,
                accountsResults, groupsResults, usersResults, writer, agents);
        }

        [Fact]
        public void SyncFillsTheCacheSendsTheNsuFilesAndRemovesAUserDeletedInTheDirectory()
        {
            DomainConnectionSettings settings = Settings(Slapd.AdminPassword);
            // The settings row lives in the process-wide host database, so it is added only if an
            // earlier run of this test left none.
            if (_domainConnectionSettingsService.Retrieve(DomainName) == null)
                _domainConnectionSettingsService.Add(settings);

            SyncExecutionInfo first = SyncAsTheLdapSyncManagerDoes(settings);

            Assert.Equal(SyncStatus.FinishedSuccessfully, first.Status);
            // The directory holds three users. OrderBy makes the comparison independent of the
            // order the cache returns them.
            Assert.Equal(new[] { "alice", "bob", "carol" }, CachedUsers().Select(u => u.Logon).OrderBy(l => l));
            Assert.Equal("Sales", CachedUsers().Single(u => u.Logon == "alice").Account.Name);
            // carol sits under the base and not in any OU, so she has no account. She is still
            // cached because IncludeUsersWithoutAccount is on.
            Assert.Null(CachedUsers().Single(u => u.Logon == "carol").Account);
            // Memberships are flattened to "logon:group" and sorted, so each user/group pair must
            // appear exactly once.
            Assert.Equal(new[] { "alice:Printing", "bob:Printing", "carol:Managers" }, CachedMemberships());

            // The batch reached the NSU server whole, and the files it carried are .nsu files of
            // this enterprise naming the directory's users.
            JObject batch = ServerBatches().Single();
            Assert.Equal(2, batch.Value<int>("Status"));
            string[] files = Directory.GetFiles(Path.Combine(batch.Value<string>("Folder"), "files"));
            // The number of files on the server side must equal the FilesCount recorded in
            // batch.json, so no file of the batch went missing.
            Assert.Equal(batch.Value<int>("FilesCount"), files.Length);
            Nsu[] nsus = files.Select(Nsu.GetNsu).ToArray();
            Assert.All(nsus, nsu => Assert.Equal(LdapSyncHosts.EnterpriseKey, nsu.EnterpriseKey));
            Assert.Contains(nsus.SelectMany(nsu => nsu.UsersSynchronization.ListToAdd), user => user.Logon == "bob");
            // Once the batch is sent, no .nsu file may be left in the local domain folder.
            Assert.Empty(Directory.GetFiles(HostEnvironment.WorkFolder + "\\Sync\\" + DomainName, "*.nsu"));

            // bob is removed from slapd itself, so the second run must notice the deletion in the
            // directory, not in the cache.
            _hosts.Slapd.Delete("uid=bob,ou=Sales," + Slapd.BaseDN);
            SyncExecutionInfo second = SyncAsTheLdapSyncManagerDoes(settings);

            Assert.Equal(SyncStatus.FinishedSuccessfully, second.Status);
            Assert.Equal(new[] { "alice", "carol" }, CachedUsers().Select(u => u.Logon).OrderBy(l => l));
            Assert.Equal(new[] { "alice:Printing", "carol:Managers" }, CachedMemberships());
            // ServerBatches counts every batch the cloud server holds. Only this test syncs, so
            // the second run must have sent exactly one more batch.
            Assert.Equal(2, ServerBatches().Count);
        }

        [Fact]
        public void TestConnectionRefusesABadPassword()
        {
            // The good password is checked first, so the failure below comes only from the changed
            // password.
            Assert.True(_domainConnectionSettingsService.TestConnection(Settings(Slapd.AdminPassword)).IsSuccess);

            var result = _domainConnectionSettingsService.TestConnection(Settings("not-the-password"));

            Assert.True(result.IsFailure);
            // The failure message carries the text of the LDAP bind error.
            Assert.Contains("The supplied credential is invalid.", result.Failure.Message);
        }

        [Fact]
        public void TestConnectionOverSslTakesASelfSignedCertificateWhenValidationIsOff()
        {
            DomainConnectionSettings settings = Settings(Slapd.AdminPassword);
            // Switches to slapd's LDAPS port. slapd's certificate is self-signed by openssl, so
            // the connection can succeed only with validation off.
            settings.Port = _hosts.Slapd.SslPort;
            settings.EnableSSL = true;
            settings.ValidateCertificate = false;

            var result = _domainConnectionSettingsService.TestConnection(settings);

            // On failure, the service's message is shown as the assert's user message.
            Assert.True(result.IsSuccess, result.IsFailure ? result.Failure.Message : null);
        }

        [Fact]
        public void SearchByOuListsTheOrganizationalUnitsUnderTheBase()
        {
            var result = _domainConnectionSettingsService.SearchAccountsByOuWithLdapDistinguishedNames(Settings(Slapd.AdminPassword));

            Assert.True(result.IsSuccess);
            var account = Assert.Single(result.Success);
            // Sales is the only OU in the directory. The key is its LDAP DN, while the value's
            // DistinguishedName uses the account=...,domain=... form built from the OU name and
            // the domain name.
            Assert.Equal("ou=Sales," + Slapd.BaseDN, account.Key);
            Assert.Equal("Sales", account.Value.Name);
            Assert.Equal("account=Sales,domain=" + DomainName, account.Value.DistinguishedName);
        }

        /// <summary>
        /// What 024's LdapSyncManager runs for a queued sync (send what is pending, sync when a new
        /// sync may start, send), then its committer timer's pass.
        /// </summary>
        private SyncExecutionInfo SyncAsTheLdapSyncManagerDoes(DomainConnectionSettings settings)
        {
            // Each call starts a fresh execution info carrying the domain name. The services
            // record the outcome on it, and the test asserts its Status.
            var info = new SyncExecutionInfo { DomainName = settings.DomainName };
            // Batches still pending from an earlier run are sent first. A new sync runs only when
            // the manager allows it, and its batches are sent at once.
            _sender.SendPendingSyncFileBatches(settings, info);
            if (_manager.ShouldStartNewSync(settings))
            {
                _manager.SyncLdapDomain(settings, CancellationToken.None, info);
                _sender.SendPendingSyncFileBatches(settings, info);
            }
            // Completing pending batches comes before committing processed ones, so a batch
            // finished in this pass can also be committed in it.
            _committer.TryCompletePendingSyncFileBatches(settings, info);
            _committer.CommitProcessedSyncFileBatches(settings, info);
            return info;
        }

        /// <summary>
        /// The slapd domain as an administrator sets it up for OpenLDAP: bind with the admin DN
        /// (domain ignored), inetOrgPerson users named by uid, groupOfNames groups read through
        /// memberOf, accounts from organizational units, and Active Directory's search options
        /// control sent as not critical, since OpenLDAP does not know it.
        /// </summary>
        private DomainConnectionSettings Settings(string password)
        {
            // IgnoreDomain is set because the login is already slapd's full root DN.
            var settings = new DomainConnectionSettings(DomainName, "127.0.0.1", Slapd.AdminDN, password)
            {
                Port = _hosts.Slapd.Port,
                IgnoreDomain = true,
                BaseDN = Slapd.BaseDN,
                AuthenticationType = AuthType.Basic
            };
            settings.AdvancedParameters[AdvancedParameters.Logon] = "uid";
            settings.AdvancedParameters[AdvancedParameters.FullName] = "cn";
            settings.AdvancedParameters[AdvancedParameters.UserObjectClass] = "inetOrgPerson";
            settings.AdvancedParameters[AdvancedParameters.GroupObjectClass] = "groupOfNames";
            settings.AdvancedParameters[AdvancedParameters.AccountName] = "ou";
            // OpenLDAP rejects an unknown control marked critical; sent as not critical, it is
            // ignored.
            settings.SearchSettings.SearchOptionsControlIsCritical = false;
            settings.SyncSettings.AccountsSettings.Enabled = true;
            settings.SyncSettings.AccountsSettings.IsFromOrganizationalUnit = true;
            settings.SyncSettings.AccountsSettings.IncludeUsersWithoutAccount = true;
            settings.SyncSettings.GroupsSettings.Enabled = true;
            settings.SyncSettings.UsersSettings.Enabled = true;
            settings.SyncSettings.UsersSettings.IncludeEmail = true;
            return settings;
        }

        /// <summary>
        /// Each helper opens and disposes its own unit of work, so it reads the state the sync left
        /// in the cache.
        /// </summary>
        private List<User> CachedUsers()
        {
            using (var unitOfWork = _cache.Create())
                return unitOfWork.Users.RetrieveAll();
        }

        private string[] CachedMemberships()
        {
            using (var unitOfWork = _cache.Create())
                return unitOfWork.GroupUserMemberships.RetrieveAll()
                    .Select(m => m.User.Logon + ":" + m.Group.Name).OrderBy(m => m).ToArray();
        }

        private List<JObject> ServerBatches()
        {
            string folder = Path.Combine(_hosts.Cloud.DataFolder, "nsu", "batches");
            // Before the first batch arrives the batches folder may not exist, and an empty list
            // is returned.
            return Directory.Exists(folder)
                ? Directory.GetDirectories(folder).Select(d =>
                {
                    JObject batch = JObject.Parse(File.ReadAllText(Path.Combine(d, "batch.json")));
                    // The batch's folder path is added to the parsed JSON, so the test can find
                    // the files stored beside batch.json.
                    batch["Folder"] = d;
                    return batch;
                }).ToList()
                : new List<JObject>();
        }

        /// <summary>
        /// A host with no user domain rules on the 360 side (012's UserDomainRulesService does
        /// not build yet): every domain keeps its own name.
        /// </summary>
        private class NoUserDomainRules : IUserDomainRulesService
        {
            /// <summary>
            /// All three members return the input domain name unchanged or an empty rule list.
            /// </summary>
            public string GetRuleDomainName(string domainName) => domainName;

            public string GetRuleDomainName(List<UserDomainRule> userDomainRules, List<UserDomain> userDomainsFromDb, string domainName) => domainName;

            public IEnumerable<UserDomainRule> RetrieveAll() => Enumerable.Empty<UserDomainRule>();
        }
    }
}
