using System;
using System.Data.SqlServerCe;
using System.IO;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Security;
using JalvaTec.Core.Win32;

namespace LdapSync.Tests
{
    /// <summary>
    /// One installed host for the test process, as the setup and the DB manager leave it: the
    /// registry in a temporary folder (Mono's file-backed registry), a work folder, and the host
    /// and LDAP sync cache databases as SQL Server Compact files made by the setup stand-in, with a
    /// password.
    /// </summary>
    internal static class HostEnvironment
    {
        private const string HostKey = @"SOFTWARE\JalvaTec\tormeTro\Host";
        private const string DatabasePassword = "test-password";
        private static readonly object Sync = new object();
        private static string _root;

        public static string WorkFolder => Path.Combine(Init(), "work");

        public static string HostConnectionString => ConnectionString("tormeTroHost.sdf");

        public static string LdapSyncCacheConnectionString => ConnectionString("tormeTroHostLdapSyncCache.sdf");

        public static string Init()
        {
            lock (Sync)
            {
                if (_root != null)
                    return _root;

                string root = Path.Combine(Path.GetTempPath(), "ldapsync-tests-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(Path.Combine(root, "registry"));
                Directory.CreateDirectory(Path.Combine(root, "work"));
                Directory.CreateDirectory(Path.Combine(root, "install"));
                Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(root, "registry"));

                Registry.Write(RegistryRoot.LocalMachine, @"SOFTWARE\JalvaTec", "WorkFolder", Path.Combine(root, "work"));
                Registry.Write(RegistryRoot.LocalMachine, HostKey, "PathInstall", Path.Combine(root, "install"));
                _root = root;
                Setup.Installation.Install(Path.Combine(root, "install"), Path.Combine(root, "work"), "tormeTroHost.sdf", "tormeTroHostLdapSyncCache.sdf");
                SetPassword("tormeTroHost.sdf");
                SetPassword("tormeTroHostLdapSyncCache.sdf");

                // 1: MicrosoftSQLCompactEdition; the connection value holds the encrypted password.
                Registry.Write(RegistryRoot.LocalMachine, HostKey, "DataProviderType", "1");
                Registry.Write(RegistryRoot.LocalMachine, HostKey, "PrintersMonitorConnectString", Cryptography.Encrypt(DatabasePassword));
                return root;
            }
        }

        private static string ConnectionString(string file)
        {
            return "Data Source=" + Path.Combine(Init(), "install", file) + ";Password=" + DatabasePassword;
        }

        /// <summary>
        /// Sets the password of a file the setup made without one, as the DB manager sets it: the
        /// file compacted in place to a connection string with the new password.
        /// </summary>
        private static void SetPassword(string file)
        {
            using (SqlCeEngine engine = new SqlCeEngine("Data Source=" + Path.Combine(_root, "install", file)))
                engine.Compact("Data Source=; Password=" + DatabasePassword);
        }
    }
}
