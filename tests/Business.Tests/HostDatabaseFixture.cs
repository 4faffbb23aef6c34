using System;
using System.IO;
using JalvaTec.Core.Win32;
using Xunit;

namespace Business.Tests
{
    /// <summary>
    /// One host installation for the whole run, since the host's DataManager reads the registry
    /// once per process: a file registry and a temp folder as PathInstall and WorkFolder, and a
    /// SQL CE file made by the setup stand-in.
    /// </summary>
    public class HostDatabaseFixture
    {
        public string Folder { get; }

        public HostDatabaseFixture()
        {
            Folder = Path.Combine(Path.GetTempPath(), "business-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Folder, "registry"));


            // The host database as the setup makes it: the DB manager's create script and update steps.
            Setup.Installation.Install(Folder, Folder, "tormeTroHost.sdf");
        }
    }

    [CollectionDefinition("HostDatabase")]
    public class HostDatabaseCollection : ICollectionFixture<HostDatabaseFixture>
    {
    }
}
