using System;
using System.IO;
using JalvaTec.Core.Win32;

namespace Antares.Tests
{
    /// <summary>
    /// One installed host for the test process, as the setup and the DB manager leave it: the
    /// registry in a temporary folder (Mono's file-backed registry), a work folder, and an empty
    /// SQL Server Compact host database made by the setup stand-in.
    /// </summary>
    internal static class HostEnvironment
    {
        private const string HostKey = @"SOFTWARE\JalvaTec\tormeTro\Host";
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
                Directory.CreateDirectory(Path.Combine(root, "registry"));
                Directory.CreateDirectory(Path.Combine(root, "work"));
                Directory.CreateDirectory(Path.Combine(root, "install"));
                Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(root, "registry"));

                Registry.Write(RegistryRoot.LocalMachine, @"SOFTWARE\JalvaTec", "WorkFolder", Path.Combine(root, "work"));
                Registry.Write(RegistryRoot.LocalMachine, HostKey, "PathInstall", Path.Combine(root, "install"));
                Registry.Write(RegistryRoot.LocalMachine, HostKey, "Version", "5.4.3");
                // 1: MicrosoftSQLCompactEdition at PathInstall\tormeTroHost.sdf; an empty connection
                // value stands for a file without password.
                Registry.Write(RegistryRoot.LocalMachine, HostKey, "DataProviderType", "1");
                Registry.Write(RegistryRoot.LocalMachine, HostKey, "PrintersMonitorConnectString", string.Empty);
                Setup.Installation.Install(Path.Combine(root, "install"), Path.Combine(root, "work"), "tormeTroHost.sdf");

                _root = root;
                return root;
            }
        }
    }
}
