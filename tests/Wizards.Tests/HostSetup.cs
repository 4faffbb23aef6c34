using System;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using JalvaTec.Core.Win32;
using JalvaTec.tormeTro.Host.Infra.Framework.EnvironmentSettings.DatabaseSettingsModule;
using JalvaTec.tormeTro.Host.Tools.DBManager.ScriptClasses;
using Xunit;

namespace Wizards.Tests
{
    /// <summary>
    /// The installed host the importers run in, made once per test run: the registry (kept in
    /// files by Mono) naming the work folder, the install path and SQL CE, the host database made by
    /// the setup stand-in with the server set to Local on a closed loopback port, and
    /// the Host 360 database (user domains and their rules) from its create script and upgrades.
    /// </summary>
    public sealed class HostSetup : IDisposable
    {
        public const string Collection = "Wizards host";
        private const string HostKey = @"SOFTWARE\JalvaTec\tormeTro\Host";

        public HostSetup()
        {
            Root = Path.Combine(Path.GetTempPath(), "wizards-" + Guid.NewGuid().ToString("N"));
            WorkFolder = Path.Combine(Root, "work");
            Directory.CreateDirectory(WorkFolder);
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Root, "registry"));
            Registry.Write(RegistryRoot.LocalMachine, @"SOFTWARE\JalvaTec", "WorkFolder", WorkFolder);
            Registry.Write(RegistryRoot.LocalMachine, HostKey, "PathInstall", Root);
            // 1: SQL Server Compact; an empty connection value is a .sdf without a password.
            Registry.Write(RegistryRoot.LocalMachine, HostKey, "DataProviderType", "1");
            Registry.Write(RegistryRoot.LocalMachine, HostKey, "PrintersMonitorConnectString", string.Empty);
            Registry.Write(RegistryRoot.LocalMachine, HostKey, "Host360DataProviderType", "1");
            Registry.Write(RegistryRoot.LocalMachine, HostKey, "Host360ConnectionString", string.Empty);

            Setup.Installation.Install(Root, WorkFolder, "tormeTroHost.sdf");
            using (var connection = new SqlCeConnection(DatabaseSettings.HostConnectionString))
            {
                connection.Open();
                foreach (var parameter in new[] { Tuple.Create("ServerType", "1"), Tuple.Create("LocalTormeTroServerAddress", "127.0.0.1:" + ClosedPort()) })
                {
                    using (var command = new SqlCeCommand("INSERT INTO Parameters (ParameterName, ParameterValue) VALUES (@name, @value)", connection))
                    {
                        command.Parameters.AddWithValue("@name", parameter.Item1);
                        command.Parameters.AddWithValue("@value", parameter.Item2);
                        command.ExecuteNonQuery();
                    }
                }
            }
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
        }

        public string Root { get; }

        public void Dispose()
        {
            try
            {
                Directory.Delete(Root, true);
            }
            catch (IOException)
            {
            }
        }

        public string WorkFolder { get; }

        /// <summary>
        /// An importer folder of the work folder, emptied.
        /// </summary>
        public string ImporterFolder(string name)
        {
            string folder = Path.Combine(WorkFolder, "Importer", name);
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
            Directory.CreateDirectory(folder);
            return folder;
        }

        private static int ClosedPort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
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

    [CollectionDefinition(HostSetup.Collection)]
    public class HostInstallation : ICollectionFixture<HostSetup>
    {
    }
}
