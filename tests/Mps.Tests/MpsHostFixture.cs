using System;
using System.IO;
using CloudServices;
using JalvaTec.Core.Win32;
using JalvaTec.tormeTro.Host.Business;
using Newtonsoft.Json;
using Xunit;

namespace Mps.Tests
{
    /// <summary>
    /// One host installation for the whole run (the host's DataManager reads the registry once per
    /// process): a file registry, a temp WorkFolder, a SQL CE host database made by the setup
    /// stand-in, and the cloud stand-in serving a data folder on loopback.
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


            Setup.Installation.Install(Folder, Folder, "tormeTroHost.sdf");

            Cloud = new CloudServer(Path.Combine(Folder, "cloud"));
            Cloud.Start(0);
            ServerAddress = Cloud.BaseAddress.TrimEnd('/');

            // A cloud server at the stand-in, where the IoC container (030) points the MPS clients.
            Parameters.Set("ServerType", "2");
            Parameters.Set("OtherAddressCloud", new Uri(Cloud.BaseAddress).Authority);
            Parameters.Set("IsDatacenterJalvaTecCloud", "False");
            Parameters.Set("IsUseHTTPSCloud", "False");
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
