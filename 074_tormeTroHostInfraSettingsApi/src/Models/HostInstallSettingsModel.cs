/*
 * Carries the install settings that the host settings endpoint returns: a host name, a work
 * folder, and a connection string paired with a provider type name for each of the host, cache,
 * LDAP sync cache and Host360 stores. JSON deserialization fills every value as a plain string.
 */
namespace tormeTro.Host.Infra.Settings.Api.Models
{
    public class HostInstallSettingsModel
    {
        public string HostStrongName { get; set; }
        public string Workfolder { get; set; }
        public string HostConnectionString { get; set; }
        public string HostDatabaseProviderType { get; set; }
        public string CacheConnectionString { get; set; }
        public string CacheDatabaseProviderType { get; set; }
        public string LdapSyncCacheConnectionString { get; set; }
        public string LdapSyncCacheDatabaseProviderType { get; set; }
        public string Host360ConnectionString { get; set; }
        public string Host360DatabaseProviderType { get; set; }
    }
}
