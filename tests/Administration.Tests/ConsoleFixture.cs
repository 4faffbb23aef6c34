using System;
using System.IO;
using Xunit;

namespace Administration.Tests
{
    /// <summary>
    /// One host installation for the run (the host's data access reads the registry once per
    /// process): a file registry, PathInstall and WorkFolder in a temp folder and the host
    /// and Host 360 databases made by the setup stand-in.
    /// </summary>
    public sealed class ConsoleFixture
    {
        public const string Collection = "Administration console";

        public ConsoleFixture()
        {
            Folder = Path.Combine(Path.GetTempPath(), "administration-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Folder, "registry"));
            Setup.Installation.Install(Folder, Path.Combine(Folder, "work"), "tormeTroHost.sdf", "tormeTroHost360.sdf");
        }

        public string Folder { get; private set; }
    }

    [CollectionDefinition(ConsoleFixture.Collection)]
    public class ConsoleCollection : ICollectionFixture<ConsoleFixture>
    {
    }
}
