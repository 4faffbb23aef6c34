using System;
using System.Data.SqlServerCe;
using System.IO;
using System.Net;
using System.Net.Sockets;
using JalvaTec.Core.Win32;
using Xunit;

namespace SyncApi.Tests
{
    /// <summary>
    /// The installation the host parts read, made once per test run: a registry (kept in files by
    /// Mono) naming the work folder, the install path and the SQL CE provider, and there the SQL CE
    /// databases made by the setup stand-in, with the server set to Local on a closed loopback
    /// port, so nothing the parts call leaves this machine.
    /// </summary>
    public sealed class HostSetup : IDisposable
    {
        public const string Collection = "Host installation";

        private const string HostKey = @"SOFTWARE\JalvaTec\tormeTro\Host";

        public HostSetup()
        {
            Root = Path.Combine(Path.GetTempPath(), "sync-api-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Root);
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Root, "registry"));
            Registry.Write(RegistryRoot.LocalMachine, @"SOFTWARE\JalvaTec", "WorkFolder", Path.Combine(Root, "work"));
            Registry.Write(RegistryRoot.LocalMachine, HostKey, "PathInstall", Root);
            Registry.Write(RegistryRoot.LocalMachine, HostKey, "DataProviderType", "1");

            LocalServerAddress = "127.0.0.1:" + FreePort();
            Setup.Installation.Install(Root, Path.Combine(Root, "work"), "tormeTroHost.sdf");
            // ServerType 1 (Local) as its number: Host.Business reads the number, 023 parses either.
            SetParameters("Data Source=" + Path.Combine(Root, "tormeTroHost.sdf") + ";Password=",
                Tuple.Create("ServerType", "1"), Tuple.Create("LocalTormeTroServerAddress", LocalServerAddress));
            // Then the cache, 360 and LDAP-sync cache databases the service also opens (the 360
            // update reads the server settings set above).
            Setup.Installation.Install(Root, Path.Combine(Root, "work"));
        }

        public string Root { get; private set; }

        public string LocalServerAddress { get; private set; }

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

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// The given parameters in the host database.
        /// </summary>
        private static void SetParameters(string connectionString, params Tuple<string, string>[] parameters)
        {
            using (var connection = new SqlCeConnection(connectionString))
            {
                connection.Open();
                foreach (var parameter in parameters)
                {
                    using (var command = new SqlCeCommand("INSERT INTO Parameters (ParameterName, ParameterValue) VALUES (@name, @value)", connection))
                    {
                        command.Parameters.AddWithValue("@name", parameter.Item1);
                        command.Parameters.AddWithValue("@value", parameter.Item2);
                        command.ExecuteNonQuery();
                    }
                }
            }
        }
    }

    [CollectionDefinition(HostSetup.Collection)]
    public class HostInstallation : ICollectionFixture<HostSetup>
    {
    }
}
