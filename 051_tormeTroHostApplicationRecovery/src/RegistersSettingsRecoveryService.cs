/*
 * Reads a fixed list of named values under the host's LocalMachine registry key for export, and
 * writes imported name/value pairs back under that same key. ProductVersion reads the Version
 * value from the same key, with an empty default.
 */
using JalvaTec.Core.Win32;
using JalvaTec.tormeTro.Host.Domain.RecoveryModule;
using tormeTro.Host.Application.Recovery.Interfaces;
using System;
using System.Collections.Generic;

namespace tormeTro.Host.Application.Recovery
{
    public class RegistersSettingsRecoveryService : IRegistersSettingsRecoveryService
    {
        public string ProductVersion => Registry.Read(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "Version", "");

        public List<RegisterSettingsRecovery> Export()
        {
            var registerSettings = new List<RegisterSettingsRecovery>();
            // Only these names are read, so any other value under the key is not exported.
            var registersToCollect = new List<string>
            {
                "EnabledAlfaPin",
                "AdSearchUserByEmail",
                "LDAPFullDnFilter",
                "NewAuthentication",
                "EnableSendFiles",
                "FixedSyncTime",
                "HostOffline",
                "LDAPFullDnFilter",
                "ParcialSendDebits",
                "UseGC",
                "UseNameAlternativeOid",
                "WsTimeout",
                "LdapConnection",
                "Disable360NewSync"
            };

            foreach (var registeColected in registersToCollect)
            {
                var registeRecovery = new RegisterSettingsRecovery();

                registeRecovery.Key = registeColected;
                registeRecovery.Value = Registry.Read(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", registeColected, "");

                // Values that are null, empty or whitespace are dropped, so a setting that is
                // blank or unset on the source host is not written on the target.
                if (!string.IsNullOrWhiteSpace(registeRecovery.Value))
                {
                    registerSettings.Add(registeRecovery);
                }
            }

            return registerSettings;
        }

        public void Import(List<RegisterSettingsRecovery> registersSettings)
        {
            foreach (var registerSetting in registersSettings)
            {
                // Every pair is written as given, with no check against the export list, so an
                // import can set any value name under this key.
                Registry.Write(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", registerSetting.Key, registerSetting.Value);
            }
        }
    }
}
