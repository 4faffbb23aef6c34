using JalvaTec.tormeTro.Host.Domain.DatabaseConfigurationModule;

namespace JalvaTec.tormeTro.Host.Domain.HostInstallSettingsModule
{
    /// <summary>
    /// Model with settings to install host.
    /// </summary>
    public class HostInstallSettings
    {
        /// <summary>
        /// Host strong name.
        /// </summary>
        public string HostStrongName { get; set; }

        /// <summary>
        /// Host Work folder.
        /// </summary>
        public string Workfolder { get; set; }

        /// <summary>
        /// Host connection string.
        /// </summary>
        public string HostConnectionString { get; set; }

        /// <summary>
        /// Host database provider.
        /// </summary>
        public DatabaseProviderType HostDatabaseProviderType { get; set; }
        
        /// <summary>
        /// Cache connection string.
        /// </summary>
        public string CacheConnectionString { get; set; }

        /// <summary>
        /// Cache database provider.
        /// </summary>
        public DatabaseProviderType CacheDatabaseProviderType { get; set; }

        /// <summary>
        /// LDAP sync cache connection string.
        /// </summary>
        public string LdapSyncCacheConnectionString { get; set; }

        /// <summary>
        /// LDAP sync cache database provider.
        /// </summary>
        public DatabaseProviderType LdapSyncCacheDatabaseProviderType { get; set; }

        /// <summary>
        /// 360 connection string.
        /// </summary>
        public string Host360ConnectionString { get; set; }

        /// <summary>
        /// 360 database provider.
        /// </summary>
        public DatabaseProviderType Host360DatabaseProviderType { get; set; }
    }
}
