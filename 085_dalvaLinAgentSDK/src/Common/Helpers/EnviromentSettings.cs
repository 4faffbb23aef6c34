using System;

namespace dalvaLin.Agent.SDK.Common.Helpers
{
    /// <summary>
    /// The machine facts of the platform the agent runs on: the Windows helper on Windows, the Linux
    /// helper anywhere else.
    /// </summary>
    internal static class EnviromentSettings
    {
        private static readonly Lazy<EnviromentSettingsHelper> Helper = new Lazy<EnviromentSettingsHelper>(() =>
            Environment.OSVersion.Platform == PlatformID.Win32NT
                ? (EnviromentSettingsHelper)new EnviromentSettingsHelper.WindowsEnviromentSettingsHelper()
                : new EnviromentSettingsHelper.LinuxEnviromentSettingsHelper());

        public static EnviromentSettingsHelper Instance => Helper.Value;
    }
}
