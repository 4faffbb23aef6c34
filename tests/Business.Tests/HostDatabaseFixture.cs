using System;
using System.Data;
using System.Data.SqlServerCe;
using System.IO;
using System.Text.RegularExpressions;
using JalvaTec.Core.DataAccess;
using JalvaTec.Core.Win32;
using Xunit;

namespace Business.Tests
{
    /// <summary>
    /// One host installation for the whole run, since the host's DataManager reads the registry
    /// once per process: a file registry and a temp folder as PathInstall and WorkFolder, and a
    /// SQL CE file made from the DB manager's create script.
    /// </summary>
    public class HostDatabaseFixture
    {
        public string Folder { get; }

        public HostDatabaseFixture()
        {
            Folder = Path.Combine(Path.GetTempPath(), "business-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Folder, "registry"));

            Registry.Write(RegistryRoot.LocalMachine, @"Software\JalvaTec", "WorkFolder", Folder);
            Registry.Write(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "PathInstall", Folder);
            Registry.Write(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "DataProviderType", "1");
            Registry.Write(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "PrintersMonitorConnectString", "");

            // The same path DataManager opens.
            string connectionString = "Data Source=" + Folder + @"\tormeTroHost.sdf";
            new SqlCeEngine(connectionString).CreateDatabase();
            RunCreateScript(DataBaseProvider.CreateProvider(DataBaseProviders.SqlServerCe, connectionString));
        }

        /// <summary>
        /// Splits the script on GO as DBCreateManager.ExecuteScript does; the CREATE DATABASE and
        /// USE batches are SQL Server's, a SQL CE file is the database itself.
        /// </summary>
        private static void RunCreateScript(DataBaseProvider provider)
        {
            string script = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tormeTroHostDBCreate.sql"));

            provider.Connection.Open();
            foreach (string batch in new Regex("^GO", RegexOptions.Multiline | RegexOptions.IgnoreCase).Split(script))
            {
                string sql = Regex.Replace(batch, @"^\s*--.*$", "", RegexOptions.Multiline).Trim();
                if (sql.Length == 0 || sql.StartsWith("CREATE DATABASE") || sql.StartsWith("USE "))
                    continue;

                DataBaseHelper.ExecuteNonQuery(provider, CommandType.Text, sql);
            }
            provider.Connection.Close();
        }
    }

    [CollectionDefinition("HostDatabase")]
    public class HostDatabaseCollection : ICollectionFixture<HostDatabaseFixture>
    {
    }
}
