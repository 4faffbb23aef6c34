// Stand-in for the start types of the Windows service control manager, where the runtime has none
// (Mono): a service's start type is kept where Windows keeps it, the value Start of
// HKLM\SYSTEM\CurrentControlSet\Services\<service name> (Mono keeps the registry in files), with the
// Windows numbers (2 automatic, 3 manual, 4 disabled). A missing value reads as automatic.

using System;
using JalvaTec.Core.Win32;

namespace tormeTro.Host.Infra.Services.Manager
{
    internal static class RegistryStartTypes
    {
        public static readonly bool NoServiceControlManager = Type.GetType("Mono.Runtime") != null;

        public static uint Read(string serviceName)
        {
            return uint.Parse(Registry.Read(RegistryRoot.LocalMachine, Key(serviceName), "Start", "2"));
        }

        public static void Write(string serviceName, uint startType)
        {
            Registry.Write(RegistryRoot.LocalMachine, Key(serviceName), "Start", (int)startType);
        }

        private static string Key(string serviceName)
        {
            return @"SYSTEM\CurrentControlSet\Services\" + serviceName;
        }
    }
}
