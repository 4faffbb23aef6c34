using System.Data.SqlClient;
using System.IO;
using JalvaTec.tormeTro.Host.Domain.DatabaseConfigurationModule;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Security;

namespace JalvaTec.tormeTro.Host.Infra.Framework.EnvironmentSettings.DatabaseSettingsModule
{
    /// <summary>
    /// Provider and connection string of the four databases, from the values the setup, the
    /// DBManager tool and HostSettingsService write under HKLM\SOFTWARE\JalvaTec\tormeTro\Host.
    /// An empty provider value means SQL Server Compact. For SQL Server Compact the stored value is
    /// the encrypted .sdf password and the file is PathInstall\&lt;database&gt;.sdf; for SQL Server
    /// it is the connection string with its password encrypted. The connection strings given here
    /// carry the password decrypted, ready to connect.
    /// </summary>
    public static class DatabaseSettings
    {
        public static string HostConnectionString => GetConnectionString("PrintersMonitorConnectString", HostDatabaseProviderType, "tormeTroHost.sdf");

        public static DatabaseProviderType HostDatabaseProviderType => GetProviderType("DataProviderType");

        public static string Host360ConnectionString => GetConnectionString("Host360ConnectionString", Host360DatabaseProviderType, "tormeTroHost360.sdf");

        public static DatabaseProviderType Host360DatabaseProviderType => GetProviderType("Host360DataProviderType");

        public static string LdapSyncCacheConnectionString => GetConnectionString("LdapSyncCacheConnectionString", LdapSyncCacheDatabaseProviderType, "tormeTroHostLdapSyncCache.sdf");

        public static DatabaseProviderType LdapSyncCacheDatabaseProviderType => GetProviderType("LdapSyncCacheDataProviderType");

        public static string HostCacheConnectionString => GetConnectionString("AccountsCacheConnectString", HostCacheDatabaseProviderType, "tormeTroHostCache.sdf");

        public static DatabaseProviderType HostCacheDatabaseProviderType => GetProviderType("CacheDataProviderType");

        #region Helper Methods

        /// <summary>
        /// Stored as the enum's number ("3" is SQL Server); text that is not a number is NotConfig.
        /// </summary>
        private static DatabaseProviderType GetProviderType(string valueName)
        {
            var value = Settings.ReadHost(valueName).Trim();
            if (value.Length == 0)
                return DatabaseProviderType.MicrosoftSQLCompactEdition;

            int providerType;
            return int.TryParse(value, out providerType) ? (DatabaseProviderType)providerType : DatabaseProviderType.NotConfig;
        }

        private static string GetConnectionString(string valueName, DatabaseProviderType providerType, string databaseFile)
        {
            var value = Settings.ReadHost(valueName);

            switch (providerType)
            {
                case DatabaseProviderType.MicrosoftSQLCompactEdition:
                case DatabaseProviderType.OLEDBSQLCompactEdition:
                    return string.Format("Data Source={0};Password={1}", Path.Combine(Settings.PathInstall, databaseFile), Cryptography.Decrypt(value));

                case DatabaseProviderType.MicrosoftSQLServer:
                case DatabaseProviderType.OLEDBSQLServer:
                    var builder = new SqlConnectionStringBuilder(value);
                    if (!string.IsNullOrEmpty(builder.Password))
                        builder.Password = Cryptography.Decrypt(builder.Password);
                    return builder.ConnectionString;

                default:
                    return value;
            }
        }

        #endregion
    }
}
