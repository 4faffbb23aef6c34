/*
 * Builds an installed host for the scan-flow tests and a separate set of service bindings for each
 * test. Init runs only once per process, under a lock. It points the emulated registry at a temp
 * folder, writes the install keys, creates the host database through the setup installer, then
 * builds the Host 360 database from its create script and the upgrade scripts. Each
 * ScanFlowEnvironment constructor then builds its own Ninject kernel, empties the Host 360 data,
 * blanks the mail parameters and resets the FTP provider flag. SmtpListener and FtpServer give
 * tests loopback endpoints: a background thread that queues received messages, and a child Python
 * process that the constructor polls until the port answers.
 */
using System;
using System.Collections.Concurrent;
using System.Data.SqlServerCe;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using JalvaTec.Core.Win32;
using JalvaTec.tormeTro.Host._360.Application.ScanFlows;
using JalvaTec.tormeTro.Host._360.Application.ServerSettings;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowDestinationModule;
using JalvaTec.tormeTro.Host._360.Domain.SettingsModule;
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using JalvaTec.tormeTro.Host._360.Infra.Data.EF.Common;
using JalvaTec.tormeTro.Host.Application.Mail;
using JalvaTec.tormeTro.Host.Domain.Interfaces.Repositories;
using JalvaTec.tormeTro.Host.Domain.MailModule;
using JalvaTec.tormeTro.Host.Domain.ParametersModule;
using JalvaTec.tormeTro.Host.Infra.Data.EF.HostContextModule.Common;
using JalvaTec.tormeTro.Host.Infra.EFManager;
using JalvaTec.tormeTro.Host.Infra.Framework.EnvironmentSettings.DatabaseSettingsModule;
using JalvaTec.tormeTro.Host.Tools.DBManager.ScriptClasses;
using Ninject;
using tormeTro.Host._360.Infra.Data.SendFiles.ScanToFlow;
using tormeTro.Host.Antares.Application.Agents;
using tormeTro.Host.Antares.Application.Interfaces;

namespace ScanFlow.Tests
{
    /// <summary>
    /// One installed host for the test process (registry in a temporary folder, the host and Host
    /// 360 databases from the DB manager's scripts); per test, an empty Host 360 cache, no mail
    /// server, and the scan-flow services bound as the IoC part binds them.
    /// </summary>
    public sealed class ScanFlowEnvironment
    {
        /// <summary>
        /// Registry key under LocalMachine that holds the install values written in Init and the
        /// FTP provider flag written by each constructor.
        /// </summary>
        private const string HostKey = @"SOFTWARE\JalvaTec\tormeTro\Host";
        /// <summary>
        /// Guards _root so that the first constructor installs and any concurrent constructor waits
        /// until that install has finished.
        /// </summary>
        private static readonly object Sync = new object();
        /// <summary>
        /// Stays null until the whole install succeeds, because it is assigned last in Init; if any
        /// step throws, the next constructor runs the install again in a new temp folder.
        /// </summary>
        private static string _root;

        public ScanFlowEnvironment()
        {
            // Must come before BuildKernel. BuildKernel reads the DatabaseSettings connection
            // strings, and the unit of work below needs the databases that Init creates.
            Init();
            Kernel = BuildKernel();
            // Resets the Host 360 data for every new environment, so flows and batches from
            // earlier tests in the same process do not leak into this one.
            using (var unitOfWork = Kernel.Get<IHost360UnitOfWorkFactory>().Create())
                unitOfWork.CleanDb(false);
            // An empty address, port 0 and notifications off are the default; a test that needs
            // mail calls SetMailServer again with an SmtpListener's port.
            SetMailServer(string.Empty, 0, false);
            // Written on each construction rather than once in Init, so a test that changes the
            // flag does not affect the tests that run after it.
            Registry.Write(RegistryRoot.LocalMachine, HostKey, "UseFluentFtpProvider", "false");
        }

        public IKernel Kernel { get; }

        /// <summary>
        /// A new empty folder under the test root.
        /// </summary>
        public string NewFolder(string name)
        {
            // The GUID in "N" format (32 hex digits, no dashes) keeps names unique when a name is
            // reused: NewFolder("out") gives <root>/out-<32 hex digits>. It relies on _root, which
            // the constructor has already set through Init.
            string folder = Path.Combine(_root, name + "-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        public void SetMailServer(string address, int port, bool notifyFailures)
        {
            // All four parameters are saved on one host unit of work and committed once at the
            // end. The port and the flag are stored as text, so 25 becomes "25" and true becomes
            // "True".
            using (IHostUnitOfWork unitOfWork = Kernel.Get<IHostUnitOfWorkFactory>().Create())
            {
                Save(unitOfWork, ParameterType.EmailServerAddress, address);
                Save(unitOfWork, ParameterType.EmailServerPort, port.ToString());
                Save(unitOfWork, ParameterType.EmailOrigin, "host@scan.test");
                Save(unitOfWork, ParameterType.ScanFlowMailNotificationEnabled, notifyFailures.ToString());
                unitOfWork.Commit();
            }
        }

        private static void Save(IHostUnitOfWork unitOfWork, ParameterType type, string value)
        {
            // Builds the parameter object for the given type, sets its value and hands it to the
            // repository; the caller is responsible for the commit.
            var parameter = ParameterFactory.GetParameter(type);
            parameter.ParameterValue = value;
            unitOfWork.Parameters.Save(parameter);
        }

        /// <summary>
        /// The IoC part's bindings for the scan flows (ConfigureHost360 and the host's mail service).
        /// </summary>
        private static IKernel BuildKernel()
        {
            // Builds a kernel from scratch for each environment, so bindings never carry over
            // between tests.
            var kernel = new StandardKernel();
            kernel.Bind<IAmbientDbContextLocator>().To<AmbientDbContextLocator>();
            // The repositories of both databases (one class for each interface).
            var repositories = new[] { typeof(Host360Context).Assembly, typeof(HostContext).Assembly }
                .SelectMany(a => a.GetTypes()).Where(t => t.IsClass && !t.IsAbstract && t.IsPublic && t.Name.EndsWith("Repository")).ToList();
            // Binds each distinct repository interface only when exactly one scanned class
            // implements it. If an interface had two implementations, such as FooRepository and
            // CachedFooRepository, it would be left unbound. Every interface here comes from a
            // concrete class's interface list, so at least one candidate exists.
            foreach (Type service in repositories.SelectMany(r => r.GetInterfaces()).Where(i => i.Name.EndsWith("Repository")).Distinct())
            {
                var candidates = repositories.Where(service.IsAssignableFrom).ToList();
                if (candidates.Count == 1)
                    kernel.Bind(service).To(candidates[0]);
            }
            // Each factory's DbContextScopeFactory is created once, when the binding is made, and
            // every resolution reuses it. Its connection string and provider are read from
            // DatabaseSettings at that moment.
            kernel.Bind<IHost360UnitOfWorkFactory>().To<Host360UnitOfWorkFactory>()
                .WithConstructorArgument("dbContextScopeFactory", new DbContextScopeFactory(new Host360DbContextFactory(
                    DatabaseSettings.Host360ConnectionString, DatabaseSettings.Host360DatabaseProviderType)));
            kernel.Bind<IHostUnitOfWorkFactory>().To<HostUnitOfWorkFactory>()
                .WithConstructorArgument("dbContextScopeFactory", new DbContextScopeFactory(new HostDbContextFactory(
                    DatabaseSettings.HostConnectionString, DatabaseSettings.HostDatabaseProviderType)));
            kernel.Bind<IMailService>().To<MailService>();

            // These bindings have no scope, so Ninject's default transient scope applies: each
            // resolution gets a new instance.
            kernel.Bind<IScanFlowMailSend>().To<ScanFlowMailSend>();
            kernel.Bind<IScanFlowFolderManager>().To<ScanFlowFolderManager>();
            kernel.Bind<IScanFlowFtpManager>().To<ScanFlowFtpManager>();
            kernel.Bind<IScanFlowSharePointManager>().To<ScanFlowSharePointManager>();
            kernel.Bind<IScanFlowOcrManager>().To<ScanFlowOcrManager>();

            // The application services the tests resolve; their dependencies are resolved through
            // the bindings above.
            kernel.Bind<IServerSettingsService>().To<ServerSettingsService>();
            kernel.Bind<IScanFlowsService>().To<ScanFlowsService>();
            kernel.Bind<IScanFlowFilesService>().To<ScanFlowFilesService>();
            kernel.Bind<IScanFlowBatchesService>().To<ScanFlowBatchesService>();
            kernel.Bind<IScanFlowDestinationManager>().To<ScanFlowDestinationManager>();
            kernel.Bind<IScanFlowEmailDestinationService>().To<ScanFlowEmailDestinationService>();
            kernel.Bind<IScanFlowFolderDestinationService>().To<ScanFlowFolderDestinationService>();
            kernel.Bind<IScanFlowFtpDestinationService>().To<ScanFlowFtpDestinationService>();
            kernel.Bind<IScanFlowSharePointDestinationService>().To<ScanFlowSharePointDestinationService>();

            // The monitoring kit's manager, never set up here, so its messages stay local.
            kernel.Bind<IAgentsSdkManager>().ToConstant(new AgentsSdkManager(new AgentsSdkLegacyService("http://127.0.0.1:9/")));
            // The agents manager is bound to a constant, so every resolution shares that single
            // instance.
            return kernel;
        }

        private static void Init()
        {
            lock (Sync)
            {
                // Later environments in the same process reuse the installation that already
                // exists.
                if (_root != null)
                    return;

                // A GUID-named root keeps separate test processes from sharing registry files or
                // databases.
                string root = Path.Combine(Path.GetTempPath(), "scanflow-tests-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(Path.Combine(root, "registry"));
                Directory.CreateDirectory(Path.Combine(root, "work"));
                // Set before the first registry write below. Under Mono this variable selects the
                // folder that holds the emulated registry, so the keys written next land inside
                // the temp root.
                Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(root, "registry"));

                // The work folder and PathInstall both point inside the temp root, so the
                // installer and the host write their files there.
                Registry.Write(RegistryRoot.LocalMachine, @"SOFTWARE\JalvaTec", "WorkFolder", Path.Combine(root, "work"));
                Registry.Write(RegistryRoot.LocalMachine, HostKey, "PathInstall", root);
                // 1: SQL CE; an empty connection value is a .sdf without a password.
                Registry.Write(RegistryRoot.LocalMachine, HostKey, "DataProviderType", "1");
                // Both connection values are empty, matching the comment above, so both databases
                // are unprotected SQL CE files.
                Registry.Write(RegistryRoot.LocalMachine, HostKey, "PrintersMonitorConnectString", string.Empty);
                Registry.Write(RegistryRoot.LocalMachine, HostKey, "Host360DataProviderType", "1");
                Registry.Write(RegistryRoot.LocalMachine, HostKey, "Host360ConnectionString", string.Empty);

                // The installer creates the host database file first. The Host 360 database is
                // then created from its script, and the upgrades run in ascending version order,
                // 02 to 08.
                Setup.Installation.Install(root, Path.Combine(root, "work"), "tormeTroHost.sdf");
                RunCreateScript(DatabaseSettings.Host360ConnectionString, "tormeTroHost360.sql");
                foreach (IScriptBehavior upgrade in new IScriptBehavior[]
                         {
                             new ScriptHost360Version02(), new ScriptHost360Version03(), new ScriptHost360Version04(),
                             new ScriptHost360Version05(), new ScriptHost360Version06(), new ScriptHost360Version07(),
                             new ScriptHost360Version08()
                         })
                    upgrade.Execute();

                // Assigned only after every step has succeeded, so _root != null means a complete
                // installation exists.
                _root = root;
            }
        }

        /// <summary>
        /// The batches of a DB manager create script that follow USE, run on a new SQL CE file.
        /// </summary>
        private static void RunCreateScript(string connectionString, string scriptName)
        {
            // SqlCeEngine.CreateDatabase throws if the file already exists; this is run once per
            // process in a new root, so no file exists yet.
            using (var engine = new SqlCeEngine(connectionString))
                engine.CreateDatabase();

            // The script is read from the test's output folder, so it has to be copied next to the
            // test assembly.
            string script = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, scriptName));
            // Splits the script on lines that hold only GO (case-sensitive) and removes whole-line
            // "--" comments. It drops every batch up to and including the first one that starts
            // with USE, then drops empty batches. For example, [CREATE DATABASE, USE x, CREATE
            // TABLE A, "", CREATE TABLE B] becomes [CREATE TABLE A, CREATE TABLE B]. A script with
            // no USE batch runs nothing.
            var batches = Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline)
                .Select(b => Regex.Replace(b, @"^\s*--.*$", "", RegexOptions.Multiline).Trim())
                .SkipWhile(b => !b.StartsWith("USE", StringComparison.OrdinalIgnoreCase))
                .Skip(1)
                .Where(b => b.Length > 0);

            using (var connection = new SqlCeConnection(connectionString))
            {
                // One open connection serves all the batches. Each batch gets its own command
                // because SQL CE runs only one statement per command.
                connection.Open();
                foreach (string batch in batches)
                    using (var command = new SqlCeCommand(batch, connection))
                        command.ExecuteNonQuery();
            }
        }

        public static int FreePort()
        {
            // Binding to port 0 lets the operating system choose a free port, which is read back
            // and then released so the caller can bind it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }
    }

    /// <summary>
    /// A loopback SMTP listener that accepts every message and keeps its envelope and data.
    /// </summary>
    public sealed class SmtpListener : IDisposable
    {
        /// <summary>
        /// Port 0 lets the operating system choose the port; Port reads the one actually bound
        /// after Start.
        /// </summary>
        private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);

        public SmtpListener()
        {
            _listener.Start();
            // The background thread does not keep the test process alive. Clients are served one
            // at a time, in accept order. Dispose stops the listener, the blocked accept then
            // throws SocketException, and that ends the loop quietly.
            new Thread(() =>
            {
                try
                {
                    while (true)
                        Serve(_listener.AcceptTcpClient());
                }
                catch (SocketException)
                {
                }
            }) { IsBackground = true }.Start();
        }

        public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;

        /// <summary>
        /// The thread-safe hand-off between the serving thread, which adds messages, and the test
        /// thread, which takes them.
        /// </summary>
        private BlockingCollection<string> Messages { get; } = new BlockingCollection<string>();

        /// <summary>
        /// The next message received (envelope lines, then the data), or null after 10 seconds.
        /// </summary>
        public string NextMessage()
        {
            string message;
            // Waits up to 10000 ms; null lets a test assert that no mail was sent instead of
            // hanging.
            return Messages.TryTake(out message, 10000) ? message : null;
        }

        private void Serve(TcpClient client)
        {
            using (client)
            using (var reader = new StreamReader(client.GetStream(), Encoding.ASCII))
            using (var writer = new StreamWriter(client.GetStream(), Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true })
            {
                var envelope = new StringBuilder();
                // Clients wait for the 220 greeting before sending any command.
                writer.WriteLine("220 localhost SMTP");
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    // The verb is the first space-separated token in upper case, so "mail
                    // FROM:<a@b>" gives "MAIL".
                    string verb = line.Split(' ')[0].ToUpperInvariant();
                    if (verb == "DATA")
                    {
                        writer.WriteLine("354 go ahead");
                        // The stored message starts with the MAIL and RCPT lines collected so far,
                        // then every data line up to a line holding only ".". The dot line itself
                        // is not kept.
                        var data = new StringBuilder(envelope.ToString());
                        while ((line = reader.ReadLine()) != null && line != ".")
                            data.AppendLine(line);
                        Messages.Add(data.ToString());
                        writer.WriteLine("250 queued");
                    }
                    else if (verb == "QUIT")
                    {
                        writer.WriteLine("221 bye");
                        return;
                    }
                    else
                    {
                        // Only MAIL and RCPT are recorded; any other command, such as EHLO or
                        // RSET, still gets "250 ok", so the client always proceeds.
                        if (verb == "MAIL" || verb == "RCPT")
                            envelope.AppendLine(line);
                        writer.WriteLine("250 ok");
                    }
                }
            }
        }

        public void Dispose()
        {
            // Stopping the listener also ends the accept thread; no new connections are served
            // after this.
            _listener.Stop();
        }
    }

    /// <summary>
    /// Debian's pyftpdlib FTP server (python3-pyftpdlib) on loopback, serving a folder with write
    /// access to one user.
    /// </summary>
    public sealed class FtpServer : IDisposable
    {
        private readonly Process _process;

        public FtpServer(string root, string user, string password)
        {
            // The port is chosen before the process starts and is passed to it on the command
            // line.
            Port = ScanFlowEnvironment.FreePort();
            // Starts the Python FTP server module on loopback with write permission (-w), the
            // given root folder (-d) and one user and password.
            _process = Process.Start(new ProcessStartInfo("/usr/bin/python3",
                $"-m pyftpdlib -i 127.0.0.1 -p {Port} -w -d \"{root}\" -u {user} -P {password}")
            {
                UseShellExecute = false,
                RedirectStandardError = true,
                RedirectStandardOutput = true
            });
            // Reading both redirected streams asynchronously keeps the child from blocking on a
            // full output pipe.
            _process.BeginErrorReadLine();
            _process.BeginOutputReadLine();
            // Tries to connect up to 100 times, 100 ms apart (about 10 s). It returns on the first
            // connection that succeeds, stops early if the process has exited, and otherwise falls
            // through to the exception.
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", Port))
                        return;
                }
                catch (SocketException)
                {
                    if (_process.HasExited)
                        break;
                    Thread.Sleep(100);
                }
            }
            throw new InvalidOperationException("pyftpdlib did not start (apt package python3-pyftpdlib).");
        }

        public int Port { get; }

        public void Dispose()
        {
            // Kill is called only on a running process; the handle is released in either case.
            if (!_process.HasExited)
                _process.Kill();
            _process.Dispose();
        }
    }
}
