/*
 * Assembles the settings a host installation needs, plus a short summary of server settings.
 * GetHostInstallSettings copies the four connection strings and their provider types from
 * DatabaseSettings. It adds the strong name and the work folder read from the registry, then
 * rewrites each connection string so that its password is encrypted. GetHostServerSettings asks
 * the server configuration service for the stored server settings and the server type, and copies
 * the enterprise keys and the type into a new object.
 */
using System;

using JalvaTec.Core.Win32;
using JalvaTec.tormeTro.Host.Application.Interfaces;
using JalvaTec.tormeTro.Host.Domain.HostInstallSettingsModule;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Security;
using JalvaTec.tormeTro.Host.Infra.Framework.EnvironmentSettings;
using JalvaTec.tormeTro.Host.Infra.Framework.EnvironmentSettings.DatabaseSettingsModule;
using System.Data.SqlClient;

namespace JalvaTec.tormeTro.Host.Application
{
    public class HostInstallSettingsService : IHostInstallSettingsService
    {
        private readonly IServerConfigurationService _serverConfigurationService;

        public HostInstallSettingsService(IServerConfigurationService serverConfigurationService)
        {
            _serverConfigurationService = serverConfigurationService;
        }

        public HostInstallSettings GetHostInstallSettings()
        {
            var hostInstallSettings = new HostInstallSettings
            {
                Host360ConnectionString = DatabaseSettings.Host360ConnectionString,
                Host360DatabaseProviderType = DatabaseSettings.Host360DatabaseProviderType,
                HostConnectionString = DatabaseSettings.HostConnectionString,
                HostDatabaseProviderType = DatabaseSettings.HostDatabaseProviderType,
                LdapSyncCacheConnectionString = DatabaseSettings.LdapSyncCacheConnectionString,
                LdapSyncCacheDatabaseProviderType = DatabaseSettings.LdapSyncCacheDatabaseProviderType,
                CacheConnectionString = DatabaseSettings.HostCacheConnectionString,
                CacheDatabaseProviderType = DatabaseSettings.HostCacheDatabaseProviderType,
                HostStrongName = EnvironmentUtils.GetStrongName(),
                Workfolder = GetWorkFolderPath()
            };

            //Buscando e criptografando a senha de cada string de conexão
            SqlConnectionStringBuilder stringBuilder = new SqlConnectionStringBuilder(hostInstallSettings.Host360ConnectionString);
            // Each connection string is parsed, only its Password value is replaced by the
            // encrypted form, and the builder is serialized back. ToString writes keys under the
            // builder's canonical names, so a string written with Server=host comes back as Data
            // Source=host. The same three steps repeat for all four strings.
            stringBuilder.Password = Cryptography.Encrypt(stringBuilder.Password);
            // Replace removes every double quote from the serialized text, including any the
            // builder places around values it has to quote.
            hostInstallSettings.Host360ConnectionString = stringBuilder.ToString().Replace("\"", "");

            stringBuilder = new SqlConnectionStringBuilder(hostInstallSettings.HostConnectionString);
            stringBuilder.Password = Cryptography.Encrypt(stringBuilder.Password);
            hostInstallSettings.HostConnectionString = stringBuilder.ToString().Replace("\"", "");

            stringBuilder = new SqlConnectionStringBuilder(hostInstallSettings.LdapSyncCacheConnectionString);
            stringBuilder.Password = Cryptography.Encrypt(stringBuilder.Password);
            hostInstallSettings.LdapSyncCacheConnectionString = stringBuilder.ToString().Replace("\"", "");

            stringBuilder = new SqlConnectionStringBuilder(hostInstallSettings.CacheConnectionString);
            stringBuilder.Password = Cryptography.Encrypt(stringBuilder.Password);
            hostInstallSettings.CacheConnectionString = stringBuilder.ToString().Replace("\"", "");
            return hostInstallSettings;
        }

        private static string GetWorkFolderPath()
        {
            return Registry.Read(RegistryRoot.LocalMachine, @"Software\JalvaTec", "WorkFolder", "");
        }

        public HostServerSettings GetHostServerSettings()
        {
            // GetServerSettings and GetServerType each open their own unit of work and each parse
            // the ServerType parameter, so one call here reads that parameter twice.
            var serverSettings = _serverConfigurationService.GetServerSettings();
            return new HostServerSettings
            {
                EnterpriseKey360 = serverSettings.EnterpriseKey360,
                EnterpriseKeyMPS = serverSettings.EnterpriseKeyMPS,
                ServerType = _serverConfigurationService.GetServerType()
            };
        }
    }
}
