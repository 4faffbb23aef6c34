using System.IO;
using JalvaTec.Core.Win32;

namespace JalvaTec.tormeTro.Host.Infra.Framework.EnvironmentSettings
{
    /// <summary>
    /// Settings of this installation, read from the registry on every access (so a value changed
    /// by the setup or the tools is seen at once): WorkFolder under HKLM\SOFTWARE\JalvaTec, the
    /// others under HKLM\SOFTWARE\JalvaTec\tormeTro\Host. A missing value reads as empty or false.
    /// </summary>
    public static class Settings
    {
        internal const string JALVATEC_KEY = @"SOFTWARE\JalvaTec";
        internal const string HOST_KEY = @"SOFTWARE\JalvaTec\tormeTro\Host";

        private const string SCAN_TO_FLOW_FOLDER = "ScanToFlow";

        public static string WorkFolder => Registry.Read(RegistryRoot.LocalMachine, JALVATEC_KEY, "WorkFolder", string.Empty);

        public static string PathInstall => ReadHost("PathInstall");

        public static string Version => ReadHost("Version");

        /// <summary>
        /// Where the scanned files of the flows wait to be sent: WorkFolder\ScanToFlow.
        /// </summary>
        public static string ScanToFlowWorkFolder => Path.Combine(WorkFolder, SCAN_TO_FLOW_FOLDER);

        /// <summary>
        /// The name this host is known by, from which its identity key is generated.
        /// </summary>
        public static string HostUniqueKey => EnvironmentUtils.GetMachineName();

        /// <summary>
        /// Registry HostOffline = "true" (any case): the host works without the cloud.
        /// </summary>
        public static bool IsHostOffline => ReadHostFlag("HostOffline");

        public static bool UseFluentFtpProvider => ReadHostFlag("UseFluentFtpProvider");

        /// <summary>
        /// The 360 sync is on unless Disable360NewSync is "true".
        /// </summary>
        public static bool Is360SyncEnabled => !ReadHostFlag("Disable360NewSync");

        internal static string ReadHost(string name)
        {
            return Registry.Read(RegistryRoot.LocalMachine, HOST_KEY, name, string.Empty);
        }

        private static bool ReadHostFlag(string name)
        {
            bool value;
            return bool.TryParse(ReadHost(name).Trim(), out value) && value;
        }
    }
}
