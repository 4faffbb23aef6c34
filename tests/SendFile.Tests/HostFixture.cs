using System;
using System.IO;
using Xunit;

namespace SendFile.Tests
{
    /// <summary>
    /// One host installation for the run (the host's DataManager reads the registry once per
    /// process): a file registry, a temp folder as PathInstall and WorkFolder, and a SQL CE file
    /// made by the setup stand-in.
    /// </summary>
    public class HostFixture
    {
        public string Folder { get; }

        public HostFixture()
        {
            Folder = Path.Combine(Path.GetTempPath(), "sendfile-tests-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Folder, "registry"));
            Setup.Installation.Install(Folder, Folder, "tormeTroHost.sdf");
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
