using System;
using System.Data;
using System.Data.SqlServerCe;
using System.IO;
using System.Text.RegularExpressions;
using CloudServices;
using JalvaTec.Core.DataAccess;
using JalvaTec.Core.Win32;
using Newtonsoft.Json;
using Xunit;

namespace Mps.Tests
{
    /// <summary>
    /// One host installation for the whole run (the host's DataManager reads the registry once per
    /// process): a file registry, a temp WorkFolder, a SQL CE host database made from the DB
    /// manager's create script, and the cloud stand-in serving a data folder on loopback.
    /// </summary>
    public class MpsHostFixture : IDisposable
    {
        public string Folder { get; }

        public CloudServer Cloud { get; }

        /// <summary>
        /// The stand-in's address without its trailing slash, as the DcApi clients append
        /// "/PrintHosts/api/...".
        /// </summary>
        public string ServerAddress { get; }

        public MpsHostFixture()
        {
            Folder = Path.Combine(Path.GetTempPath(), "mps-tests-" + Guid.NewGuid().ToString("N"));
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

            Cloud = new CloudServer(Path.Combine(Folder, "cloud"));
            Cloud.Start(0);
            ServerAddress = Cloud.BaseAddress.TrimEnd('/');
        }

        /// <summary>
        /// Gives the stand-in a data file: DATA/mps/parts..., the value as JSON.
        /// </summary>
        public void WriteMps(object value, params string[] parts)
        {
            string[] path = new string[parts.Length + 1];
            path[0] = "mps";
            parts.CopyTo(path, 1);
            Cloud.WriteData(JsonConvert.SerializeObject(value), path);
        }

        public string ReadMps(params string[] parts)
        {
            string[] path = new string[parts.Length + 1];
            path[0] = "mps";
            parts.CopyTo(path, 1);
            return Cloud.ReadData(path);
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

        public void Dispose()
        {
            Cloud.Dispose();
            try
            {
                Directory.Delete(Folder, true);
            }
            catch (IOException)
            {
            }
        }
    }

    [CollectionDefinition("MpsHost")]
    public class MpsHostCollection : ICollectionFixture<MpsHostFixture>
    {
    }
}
