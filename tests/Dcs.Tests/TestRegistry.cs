using System;
using System.IO;

namespace Dcs.Tests
{
    /// <summary>
    /// The test run's folder and its file registry, set before the registry is first used; the
    /// DCS server and the policy service read the same one.
    /// </summary>
    public static class TestRegistry
    {
        private static readonly Lazy<string> Root = new Lazy<string>(() =>
        {
            string folder = Path.Combine(Path.GetTempPath(), "dcs-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(folder, "registry"));
            return folder;
        });

        public static string Folder => Root.Value;
    }
}
