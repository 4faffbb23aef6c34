using System;
using System.IO;

namespace Antares.Tests
{
    /// <summary>
    /// One installed host for the test process, as the setup and the DB manager leave it: the
    /// registry in a temporary folder (Mono's file-backed registry), a work folder, and an empty
    /// SQL Server Compact host database made by the setup stand-in.
    /// </summary>
    internal static class HostEnvironment
    {
        private static readonly object Sync = new object();
        private static string _root;

        public static string WorkFolder => Path.Combine(Init(), "work");

        public static string Init()
        {
            lock (Sync)
            {
                if (_root != null)
                    return _root;

                string root = Path.Combine(Path.GetTempPath(), "antares-tests-" + Guid.NewGuid().ToString("N"));
                Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(root, "registry"));
                Setup.Installation.Install(Path.Combine(root, "install"), Path.Combine(root, "work"), "tormeTroHost.sdf");

                _root = root;
                return root;
            }
        }
    }
}
