/*
 * Fetches the host installation settings from a remote settings API at the given host address and
 * stores them in the Windows registry under LocalMachine. The API returns database provider types
 * as strings: GetHostSettings parses them into DatabaseProviderType enum values, and
 * SaveHostSettings turns them back into integer strings for the registry.
 * TestHostSettingsCommunication queries the same API and throws unless all four provider types are
 * "3". Each public method makes its own API call, and nothing is cached between calls.
 */
using JalvaTec.tormeTro.Host.Domain.DatabaseConfigurationModule;
using JalvaTec.tormeTro.Host.Domain.Exceptions;
using JalvaTec.tormeTro.Host.Domain.HostInstallSettingsModule;
using JalvaTec.tormeTro.Host.Domain.Interfaces.ApiHelpers;
using tormeTro.Host.Infra.Settings.Api;
using JalvaTec.Core.Globalization;
using JalvaTec.Core.Win32;
using System;
using System.Text;

namespace tormeTro.Host.Infra.Settings
{
    public class HostSettingsService : IHostSettingsService
    {
        #region Fields

        /// <summary>
        /// Built once in the constructor from the host address and shared by both public methods.
        /// </summary>
        private HostSettingsApi _hostSettingsApi;
        private string _hostAddress;

        #endregion

        #region Constructors

        public HostSettingsService(string hostAddress)
        {
            _hostAddress = hostAddress;
            _hostSettingsApi = new HostSettingsApi(_hostAddress);
        }
        #endregion

        #region IHostSettingsService
        /// <summary>
        /// Fetches fresh settings, then writes ten registry values one after another, in the order
        /// shown.
        /// </summary>
        public void SaveHostSettings()
        {
            HostInstallSettings settings = this.GetHostSettings();

            // The enum is cast to its integer and stored as text, so a provider type whose value
            // is 3 is written as "3", matching the form the API returns.
            Registry.Write(RegistryRoot.LocalMachine, "SOFTWARE\\JalvaTec\\tormeTro\\Host", "DataProviderType", Convert.ToInt32(settings.HostDatabaseProviderType).ToString());
            Registry.Write(RegistryRoot.LocalMachine, "SOFTWARE\\JalvaTec\\tormeTro\\Host", "PrintersMonitorConnectString", settings.HostConnectionString);
            Registry.Write(RegistryRoot.LocalMachine, "SOFTWARE\\JalvaTec\\tormeTro\\Host", "CacheDataProviderType", Convert.ToInt32(settings.CacheDatabaseProviderType).ToString());
            Registry.Write(RegistryRoot.LocalMachine, "SOFTWARE\\JalvaTec\\tormeTro\\Host", "AccountsCacheConnectString", settings.CacheConnectionString);
            Registry.Write(RegistryRoot.LocalMachine, "SOFTWARE\\JalvaTec\\tormeTro\\Host", "Host360DataProviderType", Convert.ToInt32(settings.Host360DatabaseProviderType).ToString());
            Registry.Write(RegistryRoot.LocalMachine, "SOFTWARE\\JalvaTec\\tormeTro\\Host", "Host360ConnectionString", settings.Host360ConnectionString);
            Registry.Write(RegistryRoot.LocalMachine, "SOFTWARE\\JalvaTec\\tormeTro\\Host", "LdapSyncCacheDataProviderType", Convert.ToInt32(settings.LdapSyncCacheDatabaseProviderType).ToString());
            Registry.Write(RegistryRoot.LocalMachine, "SOFTWARE\\JalvaTec\\tormeTro\\Host", "LdapSyncCacheConnectionString", settings.LdapSyncCacheConnectionString);
            // WorkFolder goes under the JalvaTec root key, not under the Host subkey used by the
            // other values.
            Registry.Write(RegistryRoot.LocalMachine, "SOFTWARE\\JalvaTec", "WorkFolder", settings.Workfolder);
            Registry.Write(RegistryRoot.LocalMachine, "SOFTWARE\\JalvaTec\\tormeTro\\Host", "StrongNameControl", settings.HostStrongName);
            // The strong name is written twice: as StrongNameControl under the Host key, and as
            // JalvaTecSN under the print subsystem's Printers key.
            Registry.Write(RegistryRoot.LocalMachine, "SYSTEM\\CurrentControlSet\\Control\\Print\\Printers", "JalvaTecSN", settings.HostStrongName);
        }

        /// <summary>
        /// Returns without a value when the check passes, so callers only learn of a failure
        /// through the exception.
        /// </summary>
        public void TestHostSettingsCommunication()
        {
            var response = _hostSettingsApi.GetHostSettings();
            // This is an ordinal string comparison on the raw API values, so "03" or " 3" fail the
            // check even though they would parse to 3.
            if(response.CacheDatabaseProviderType != "3" || response.Host360DatabaseProviderType != "3" || response.HostDatabaseProviderType != "3" || response.LdapSyncCacheDatabaseProviderType != "3")
            {
                throw new InvalidHostSettingsException(ResourceHelper.GetString("InvalidHostMigrationDatabaseSettings"));
            }
        }
        #region Helper Methods

        /// <summary>
        /// Convert.ToInt32 turns a null string into 0 and throws FormatException on non-numeric
        /// text. The enum cast does not check that the number is a defined DatabaseProviderType
        /// member.
        /// </summary>
        private HostInstallSettings GetHostSettings()
        {
            var response = _hostSettingsApi.GetHostSettings();
            return new HostInstallSettings()
            {
                HostStrongName = response.HostStrongName,
                Workfolder = response.Workfolder,
                HostDatabaseProviderType = (DatabaseProviderType)Convert.ToInt32(response.HostDatabaseProviderType),
                HostConnectionString = response.HostConnectionString,
                CacheDatabaseProviderType = (DatabaseProviderType)Convert.ToInt32(response.CacheDatabaseProviderType),
                CacheConnectionString = response.CacheConnectionString,
                Host360DatabaseProviderType = (DatabaseProviderType)Convert.ToInt32(response.Host360DatabaseProviderType),
                Host360ConnectionString = response.Host360ConnectionString,
                LdapSyncCacheDatabaseProviderType = (DatabaseProviderType)Convert.ToInt32(response.LdapSyncCacheDatabaseProviderType),
                LdapSyncCacheConnectionString = response.LdapSyncCacheConnectionString
            };
        }

        #endregion
        #endregion
    }
}
