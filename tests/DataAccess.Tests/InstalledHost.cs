using System;
using System.Data.SqlServerCe;
using System.IO;
using System.Net;
using System.Net.Sockets;
using JalvaTec.tormeTro.Host.Infra.Framework.EnvironmentSettings.DatabaseSettingsModule;
using Xunit;

namespace DataAccess.Tests
{
    /// <summary>
    /// One installed host for the test run: a registry kept in files by Mono, the four SQL CE
    /// databases made by the setup stand-in (create scripts raised by the DB manager), and the
    /// server set to Local on a closed loopback port, so the IoC part (030) builds and nothing it
    /// binds leaves this machine.
    /// </summary>
    public sealed class InstalledHost
    {
        public const string Collection = "Installed host";

        public InstalledHost()
        {
            Root = Path.Combine(Path.GetTempPath(), "data-access-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Root);
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Root, "registry"));
            Setup.Installation.Install(Root, Path.Combine(Root, "work"));

            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int closedPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Execute(DatabaseSettings.HostConnectionString,
                "INSERT INTO Parameters (ParameterName, ParameterValue) VALUES ('ServerType', 'Local')",
                "INSERT INTO Parameters (ParameterName, ParameterValue) VALUES ('LocalTormeTroServerAddress', '127.0.0.1:" + closedPort + "')");
        }

        public string Root { get; }

        public static void Execute(string connectionString, params string[] statements)
        {
            using (var connection = new SqlCeConnection(connectionString))
            {
                connection.Open();
                foreach (string sql in statements)
                    using (var command = new SqlCeCommand(sql, connection))
                        command.ExecuteNonQuery();
            }
        }
    }

    [CollectionDefinition(InstalledHost.Collection)]
    public class InstalledHostCollection : ICollectionFixture<InstalledHost>
    {
    }
}
