using System;
using System.Data;
using System.Data.SqlServerCe;
using System.IO;
using System.Text.RegularExpressions;
using JalvaTec.Core.DataAccess;
using JalvaTec.Core.Win32;
using Xunit;

namespace SendFile.Tests
{
    /// <summary>
    /// One host installation for the run (the host's DataManager reads the registry once per
    /// process): a file registry, a temp folder as PathInstall and WorkFolder, and a SQL CE file
    /// made from the DB manager's create script.
    /// </summary>
    public class HostFixture
    {
        public string Folder { get; }

        public HostFixture()
        {
            Folder = Path.Combine(Path.GetTempPath(), "sendfile-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Folder, "registry"));

            Registry.Write(RegistryRoot.LocalMachine, @"Software\JalvaTec", "WorkFolder", Folder);
            Registry.Write(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "PathInstall", Folder);
            Registry.Write(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "DataProviderType", "1");
            Registry.Write(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "PrintersMonitorConnectString", "");

            string connectionString = "Data Source=" + Folder + @"\tormeTroHost.sdf";
            new SqlCeEngine(connectionString).CreateDatabase();
            DataBaseProvider provider = DataBaseProvider.CreateProvider(DataBaseProviders.SqlServerCe, connectionString);
            string script = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tormeTroHostDBCreate.sql"));
            provider.Connection.Open();
            foreach (string batch in new Regex("^GO", RegexOptions.Multiline | RegexOptions.IgnoreCase).Split(script))
            {
                string sql = Regex.Replace(batch, @"^\s*--.*$", "", RegexOptions.Multiline).Trim();
                if (sql.Length > 0 && !sql.StartsWith("CREATE DATABASE") && !sql.StartsWith("USE "))
                    DataBaseHelper.ExecuteNonQuery(provider, CommandType.Text, sql);
            }
            provider.Connection.Close();
        }

        /// <summary>
        /// A new empty folder under the installation.
        /// </summary>
        public string NewFolder(string name)
        {
            string path = Path.Combine(Folder, name + "-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            return path;
        }
    }

    [CollectionDefinition("Host")]
    public class HostCollection : ICollectionFixture<HostFixture>
    {
    }
}
