using System;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using CloudServices;
using JalvaTec.Core.Win32;
using JalvaTec.tormeTro.Host._360.Application.Sync;
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using JalvaTec.tormeTro.Host._360.Infra.Data.EF.Common;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api;
using JalvaTec.tormeTro.Host._360.Infra.Framework._360ApiHelper;
using JalvaTec.tormeTro.Host.Domain.Interfaces.Repositories;
using JalvaTec.tormeTro.Host.Domain.ServerConfigurationModule;
using JalvaTec.tormeTro.Host.Infra.Data.EF.HostContextModule.Common;
using JalvaTec.tormeTro.Host.Infra.EFManager;
using JalvaTec.tormeTro.Host.Infra.Framework.EnvironmentSettings.DatabaseSettingsModule;
using JalvaTec.tormeTro.Host.Tools.DBManager.ScriptClasses;
using Ninject;
using tormeTro.Host.Antares.Application.Agents;
using tormeTro.Host.Antares.Application.Interfaces;

namespace Host360.Tests
{
    /// <summary>
    /// One installed host for the test process, as the setup and the DB manager leave it: the
    /// registry in a temporary folder (Mono's file-backed registry), the host database made by the
    /// setup stand-in and the Host 360 database from its create script raised to version 8 by the
    /// DB manager's upgrade steps; then, per test, a cloud stand-in serving one 360 enterprise and
    /// the 360 services built as the IoC part builds them, pointed at the stand-in.
    /// </summary>
    public sealed class Host360Environment : IDisposable
    {
        private const string HostKey = @"SOFTWARE\JalvaTec\tormeTro\Host";
        public const string EnterpriseKey = "demo-enterprise-360";
        private static readonly object Sync = new object();
        private static string _root;

        public Host360Environment()
        {
            Init();
            Data = Path.Combine(_root, "cloud-" + Guid.NewGuid().ToString("N"));
            // The stand-in's sample enterprise: a domain, an account, two users, a cost group with
            // one printer and a policy with one member; quotas by printer in pages, policies on.
            CopyFolder(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "cloud", "360", EnterpriseKey), EnterpriseFolder);
            Cloud = new CloudServer(Data);
            Cloud.Start(0);

            // An on-premise server over http: the sync-host and quotas addresses are the stand-in.
            var serverSettings = ServerSettings.GetCloudInstance(EnterpriseKey, false, false, default(DatacenterRegion),
                "127.0.0.1:" + Cloud.Port);
            Kernel = BuildKernel(serverSettings);

            // Each test starts from an empty cache and no registration.
            using (var unitOfWork = Kernel.Get<IHost360UnitOfWorkFactory>().Create())
                unitOfWork.CleanDb(false);
            Kernel.Get<JalvaTec.tormeTro.Host._360.Domain.IdentityModule.IIdentityService>().ClearIdentityData();
        }

        public string Data { get; }

        public CloudServer Cloud { get; }

        public IKernel Kernel { get; }

        public string EnterpriseFolder => Path.Combine(Data, "360", EnterpriseKey);

        private static void CopyFolder(string from, string to)
        {
            foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                string target = Path.Combine(to, file.Substring(from.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
        }

        public void Dispose()
        {
            Cloud.Dispose();
        }

        /// <summary>
        /// The bindings of the IoC part's ConfigureHost360 and ConfigureHost360Server: every 360
        /// API client with the server address and enterprise key, every 360 interface to its one
        /// implementation, the two unit-of-work factories on their SQL CE databases.
        /// </summary>
        private static IKernel BuildKernel(ServerSettings serverSettings)
        {
            var kernel = new StandardKernel();
            kernel.Bind<IAmbientDbContextLocator>().To<AmbientDbContextLocator>();

            var host360ScopeFactory = new DbContextScopeFactory(new Host360DbContextFactory(
                DatabaseSettings.Host360ConnectionString, DatabaseSettings.Host360DatabaseProviderType));
            kernel.Bind<IHost360UnitOfWorkFactory>().To<Host360UnitOfWorkFactory>()
                .WithConstructorArgument("dbContextScopeFactory", host360ScopeFactory);
            var hostScopeFactory = new DbContextScopeFactory(new HostDbContextFactory(
                DatabaseSettings.HostConnectionString, DatabaseSettings.HostDatabaseProviderType));
            kernel.Bind<IHostUnitOfWorkFactory>().To<HostUnitOfWorkFactory>()
                .WithConstructorArgument("dbContextScopeFactory", hostScopeFactory);

            Assembly[] implementations =
            {
                typeof(Host360Context).Assembly,                                                   // 016
                typeof(AccountsApiService).Assembly,                                               // 017
                typeof(_360SyncService).Assembly,                                                  // 013
                typeof(JalvaTec.tormeTro.Host._360.Application.Identity.IdentityService).Assembly, // 012
                typeof(JalvaTec.tormeTro.Host._360.Domain.QuotasModule.DebitsModule.DebitService).Assembly, // 014
                typeof(HostUnitOfWorkFactory).Assembly                                             // 028
            };
            var classes = implementations.SelectMany(a => a.GetTypes()).Where(t => t.IsClass && !t.IsAbstract && t.IsPublic).ToList();
            var interfaces = classes.SelectMany(c => c.GetInterfaces())
                .Where(i => i.Namespace != null && i.Namespace.StartsWith("JalvaTec.tormeTro.Host", StringComparison.Ordinal))
                .Distinct();
            foreach (Type service in interfaces)
            {
                if (service == typeof(IHost360UnitOfWorkFactory) || service == typeof(IHostUnitOfWorkFactory) ||
                    service == typeof(JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule.I360SyncService))
                    continue;
                var candidates = classes.Where(c => service.IsAssignableFrom(c)).ToList();
                if (candidates.Count == 1)
                    kernel.Bind(service).To(candidates[0]);
            }
            kernel.Bind<JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule.I360SyncService>().To<_360SyncService>()
                .WithConstructorArgument("enterpriseKey", serverSettings.EnterpriseKey360);

            // The API clients: the quotas and hosts clients on the quotas address, the others on the
            // sync-host address (the same stand-in here).
            foreach (Type client in typeof(CustomWebClient).Assembly.GetTypes()
                         .Where(t => t.IsClass && t.GetConstructor(new[] { typeof(string), typeof(string) }) != null &&
                                     t.GetConstructors().Single().GetParameters().Select(p => p.Name).SequenceEqual(new[] { "serverAddress", "enterpriseKey" })))
            {
                bool quotas = client == typeof(QuotasApi) || client == typeof(HostsApi);
                kernel.Bind(client).ToSelf()
                    .WithConstructorArgument("serverAddress", quotas ? serverSettings.PrinterQuotasAPI360ServerAddress : serverSettings.SyncHostAPI360ServerAddress)
                    .WithConstructorArgument("enterpriseKey", serverSettings.EnterpriseKey360);
            }

            // Logging to the monitoring kit: the manager as the IoC part binds it, never set up here,
            // so its messages stay local.
            kernel.Bind<IAgentsSdkManager>().ToConstant(new AgentsSdkManager(new AgentsSdkLegacyService(serverSettings.SyncHostAPI360ServerAddress)));
            return kernel;
        }

        private static void Init()
        {
            lock (Sync)
            {
                if (_root != null)
                    return;

                string root = Path.Combine(Path.GetTempPath(), "host360-tests-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(Path.Combine(root, "registry"));
                Directory.CreateDirectory(Path.Combine(root, "work"));
                Directory.CreateDirectory(Path.Combine(root, "install"));
                Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(root, "registry"));

                Registry.Write(RegistryRoot.LocalMachine, @"SOFTWARE\JalvaTec", "WorkFolder", Path.Combine(root, "work"));
                Registry.Write(RegistryRoot.LocalMachine, HostKey, "PathInstall", Path.Combine(root, "install"));
                // 1: MicrosoftSQLCompactEdition; an empty connection value is a .sdf without a
                // password (the host business layer and the 360 parts decrypt a set value with
                // different keys).
                Registry.Write(RegistryRoot.LocalMachine, HostKey, "DataProviderType", "1");
                Registry.Write(RegistryRoot.LocalMachine, HostKey, "PrintersMonitorConnectString", string.Empty);
                Registry.Write(RegistryRoot.LocalMachine, HostKey, "Host360DataProviderType", "1");
                Registry.Write(RegistryRoot.LocalMachine, HostKey, "Host360ConnectionString", string.Empty);

                Setup.Installation.Install(Path.Combine(root, "install"), Path.Combine(root, "work"), "tormeTroHost.sdf");
                RunCreateScript(DatabaseSettings.Host360ConnectionString, "tormeTroHost360.sql");
                foreach (IScriptBehavior upgrade in new IScriptBehavior[]
                         {
                             new ScriptHost360Version02(), new ScriptHost360Version03(), new ScriptHost360Version04(),
                             new ScriptHost360Version05(), new ScriptHost360Version06(), new ScriptHost360Version07(),
                             new ScriptHost360Version08()
                         })
                {
                    upgrade.Execute();
                }

                _root = root;
            }
        }

        /// <summary>
        /// The batches of a DB manager create script that follow USE, run on a new SQL CE file.
        /// </summary>
        private static void RunCreateScript(string connectionString, string scriptName)
        {
            using (var engine = new SqlCeEngine(connectionString))
                engine.CreateDatabase();

            string script = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, scriptName));
            var batches = Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline)
                .Select(b => Regex.Replace(b, @"^\s*--.*$", "", RegexOptions.Multiline).Trim())
                .SkipWhile(b => !b.StartsWith("USE", StringComparison.OrdinalIgnoreCase))
                .Skip(1)
                .Where(b => b.Length > 0);

            using (var connection = new SqlCeConnection(connectionString))
            {
                connection.Open();
                foreach (string batch in batches)
                    using (var command = new SqlCeCommand(batch, connection))
                        command.ExecuteNonQuery();
            }
        }
    }
}
