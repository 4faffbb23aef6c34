using System;
using System.Data.SqlServerCe;
using System.IO;
using CloudServices;
using JalvaTec.Core.Win32;
using Xunit;

namespace SyncApi.Tests
{
    /// <summary>
    /// The installation the host parts read, made once per test run: a registry (kept in files by
    /// Mono) naming the work folder, the install path and the SQL CE provider, and there the SQL CE
    /// databases made by the setup stand-in, with the server set to Cloud at the cloud stand-in on
    /// loopback, serving its sample 360 enterprise, so nothing the parts call leaves this machine.
    /// </summary>
    public sealed class HostSetup : IDisposable
    {
        public const string Collection = "Host installation";

        private const string HostKey = @"SOFTWARE\JalvaTec\tormeTro\Host";

        public const string EnterpriseKey = "demo-enterprise-360";

        public HostSetup()
        {
            Root = Path.Combine(Path.GetTempPath(), "sync-api-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Root);
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Root, "registry"));
            Registry.Write(RegistryRoot.LocalMachine, @"SOFTWARE\JalvaTec", "WorkFolder", Path.Combine(Root, "work"));
            Registry.Write(RegistryRoot.LocalMachine, HostKey, "PathInstall", Root);
            Registry.Write(RegistryRoot.LocalMachine, HostKey, "DataProviderType", "1");

            // The stand-in's sample enterprise: a domain, an account, two users, a printer, a policy.
            string sample = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "cloud", "360", EnterpriseKey);
            foreach (string file in Directory.GetFiles(sample, "*", SearchOption.AllDirectories))
            {
                string target = Path.Combine(Root, "cloud", "360", EnterpriseKey, file.Substring(sample.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            // The same enterprise at the data center's cache services, for the sync's legacy steps.
            Directory.CreateDirectory(Path.Combine(Root, "cloud", "ncws", EnterpriseKey));
            Cloud = new CloudServer(Path.Combine(Root, "cloud"));
            Cloud.Start(0);

            Setup.Installation.Install(Root, Path.Combine(Root, "work"), "tormeTroHost.sdf");
            // ServerType 2 (Cloud) as its number: Host.Business reads the number, 023 parses either.
            // Every cloud address is the stand-in, over http; the agents kit stays off.
            SetParameters("Data Source=" + Path.Combine(Root, "tormeTroHost.sdf") + ";Password=",
                Tuple.Create("ServerType", "2"), Tuple.Create("OtherAddressCloud", "127.0.0.1:" + Cloud.Port),
                Tuple.Create("IsDatacenterJalvaTecCloud", "False"), Tuple.Create("IsUseHTTPSCloud", "False"),
                Tuple.Create("EnterpriseKeyCloud", EnterpriseKey), Tuple.Create("SmartAgentEnabled", "False"));
            // Then the cache, 360 and LDAP-sync cache databases the service also opens (the 360
            // update reads the server settings set above).
            Setup.Installation.Install(Root, Path.Combine(Root, "work"));
        }

        public string Root { get; private set; }

        public CloudServer Cloud { get; private set; }

        public void Dispose()
        {
            Cloud.Dispose();
            try
            {
                Directory.Delete(Root, true);
            }
            catch (IOException)
            {
            }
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
