// Stand-in for the host installer's setup, written for this project: it leaves what the installer
// would leave for the programs to run (the registry values of the installation, the work folder's
// log folders, the files installed in PathInstall and the four SQL Server Compact files at their
// current schema versions). Each database file is made from the DB manager's shipped create script
// and then brought up to date by the DB manager itself, run with its update switch as the installer
// runs it.

using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Data.SqlServerCe;
using System.Text.RegularExpressions;
using JalvaTec.Core.Win32;

namespace Setup
{
    /// <summary>
    /// Installs the host's settings and databases into a folder. Running it again on the same
    /// folder keeps the database files that are there and their settings.
    /// </summary>
    public static class Installation
    {
        private const string JalvaTecKey = @"SOFTWARE\JalvaTec";
        private const string HostKey = @"SOFTWARE\JalvaTec\tormeTro\Host";
        private const string DBManagerExe = "JalvaTec.tormeTro.Host.Tools.DBManager.exe";

        /// <summary>
        /// The four databases: file under PathInstall, create script, the registry values of their
        /// provider type and connection string, the DB manager's update switch with the version
        /// this release installs, and the registry values it answers in.
        /// </summary>
        private static readonly Database[] Databases =
        {
            new Database("tormeTroHost.sdf", "tormeTroHostDBCreate.sql", "DataProviderType", "PrintersMonitorConnectString",
                "/UpdatetormeTroHostDB:16", "UpdatetormeTroHostDBStatus", "UpdatePrintHostDescription"),
            new Database("tormeTroHostCache.sdf", "tormeTroHostCacheDBCreate.sql", "CacheDataProviderType", "AccountsCacheConnectString",
                "/UpdatetormeTroHostCacheDB:8", "UpdatetormeTroHostCacheDBStatus", "UpdatePrintHostCacheDescription"),
            new Database("tormeTroHost360.sdf", "tormeTroHost360.sql", "Host360DataProviderType", "Host360ConnectionString",
                "/UpdatetormeTroHost360DB:8", "UpdatetormeTroHost360DBStatus", "UpdatetormeTroHost360Description"),
            new Database("tormeTroHostLdapSyncCache.sdf", "tormeTroHostLdapSyncCache.sql", "LdapSyncCacheDataProviderType", "LdapSyncCacheConnectionString",
                "/UpdatetormeTroHostLdapSyncCacheDB:2", "UpdatetormeTroHostLdapSyncCacheDBStatus", "UpdatetormeTroHostLdapSyncCacheDescription")
        };

        /// <summary>
        /// The folder of this assembly's build (not a test host's shadow copy), where the DB
        /// manager and its scripts are.
        /// </summary>
        public static string BinFolder
        {
            get { return Path.GetDirectoryName(new Uri(typeof(Installation).Assembly.CodeBase).LocalPath); }
        }

        /// <summary>
        /// Writes the installation's registry values (in the registry of this process:
        /// MONO_REGISTRY_PATH must be set before) and makes or updates the databases under
        /// <paramref name="pathInstall"/>: SQL Server Compact files without a password. The
        /// installer makes all four; <paramref name="databaseFiles"/> (e.g. "tormeTroHost.sdf")
        /// limits them to those named.
        /// </summary>
        public static void Install(string pathInstall, string workFolder, params string[] databaseFiles)
        {
            // A database file already there is kept as it is, with its settings.
            var databases = Databases.Where(d => (databaseFiles.Length == 0 || databaseFiles.Contains(d.File))
                                                 && !File.Exists(Path.Combine(pathInstall, d.File))).ToList();

            Directory.CreateDirectory(pathInstall);
            // The work folder's print and status log folders, where the cache policies save the
            // logs sent to them.
            Directory.CreateDirectory(Path.Combine(workFolder, "Logs"));
            Directory.CreateDirectory(Path.Combine(workFolder, "StatusLogs"));
            // The files the parts install (the Cypress integration's print log template); one
            // already there is kept.
            foreach (string file in Directory.GetFiles(Path.Combine(BinFolder, "Install")))
                if (!File.Exists(Path.Combine(pathInstall, Path.GetFileName(file))))
                    File.Copy(file, Path.Combine(pathInstall, Path.GetFileName(file)));

            Registry.Write(RegistryRoot.LocalMachine, JalvaTecKey, "WorkFolder", workFolder);
            Registry.Write(RegistryRoot.LocalMachine, HostKey, "PathInstall", pathInstall);
            // The release installed, as the administration's overview shows it.
            Registry.Write(RegistryRoot.LocalMachine, HostKey, "Version", "5.19.0");

            foreach (Database database in databases)
            {
                // 1: SQL Server Compact; the connection value of a SQL Server Compact database is
                // its encrypted password, empty for none.
                Registry.Write(RegistryRoot.LocalMachine, HostKey, database.ProviderValue, "1");
                Registry.Write(RegistryRoot.LocalMachine, HostKey, database.ConnectionValue, string.Empty);
                Create("Data Source=" + Path.Combine(pathInstall, database.File), Path.Combine(BinFolder, "Scripts", "Create", database.Script));
            }

            // In this order: the 360 update reads the server settings from the host database.
            foreach (Database database in databases)
                Update(database);
        }

        /// <summary>
        /// A new file with the batches of the create script that follow USE (the CREATE DATABASE
        /// and USE batches are SQL Server's; a SQL Server Compact file is the database itself).
        /// </summary>
        public static void Create(string connectionString, string script)
        {
            using (SqlCeEngine engine = new SqlCeEngine(connectionString))
                engine.CreateDatabase();

            var batches = new Regex("^GO", RegexOptions.Multiline | RegexOptions.IgnoreCase).Split(File.ReadAllText(script))
                .SkipWhile(b => !Regex.IsMatch(b, @"^\s*USE\s", RegexOptions.Multiline | RegexOptions.IgnoreCase))
                .Skip(1)
                .Where(b => b.Trim().Length > 0);

            using (SqlCeConnection connection = new SqlCeConnection(connectionString))
            {
                connection.Open();
                foreach (string batch in batches)
                    using (SqlCeCommand command = new SqlCeCommand(batch, connection))
                        command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Runs the DB manager with the database's update switch; it exits with -1 whatever
        /// happens and leaves the outcome in the registry: status "1", or "0" and a description.
        /// </summary>
        private static void Update(Database database)
        {
            Registry.Write(RegistryRoot.LocalMachine, HostKey, database.StatusValue, string.Empty);

            var startInfo = new ProcessStartInfo("mono", "\"" + Path.Combine(BinFolder, DBManagerExe) + "\" " + database.UpdateSwitch)
            {
                UseShellExecute = false,
                WorkingDirectory = BinFolder
            };
            // The DB manager joins its paths with backslashes.
            startInfo.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process process = Process.Start(startInfo))
                process.WaitForExit();

            if (Registry.Read(RegistryRoot.LocalMachine, HostKey, database.StatusValue, string.Empty) != "1")
                throw new InvalidOperationException(database.UpdateSwitch + ": "
                    + Registry.Read(RegistryRoot.LocalMachine, HostKey, database.DescriptionValue, "no answer from the DB manager"));
        }

        private sealed class Database
        {
            public Database(string file, string script, string providerValue, string connectionValue, string updateSwitch, string statusValue, string descriptionValue)
            {
                File = file;
                Script = script;
                ProviderValue = providerValue;
                ConnectionValue = connectionValue;
                UpdateSwitch = updateSwitch;
                StatusValue = statusValue;
                DescriptionValue = descriptionValue;
            }

            public string File { get; }
            public string Script { get; }
            public string ProviderValue { get; }
            public string ConnectionValue { get; }
            public string UpdateSwitch { get; }
            public string StatusValue { get; }
            public string DescriptionValue { get; }
        }
    }
}
