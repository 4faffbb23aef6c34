/*
 * Serves a main host's settings as JSON from an HttpListener on loopback and runs
 * HostSettingsService against it. Settings with SQL CE databases are refused, while SQL Server
 * settings are accepted, saved and read back through DatabaseSettings with their passwords in
 * plain text. The serving lambda reads the served variable on each request, so reassigning that
 * variable changes what later requests receive. The eight database values are read from the
 * registry first and written back in the finally block.
 */
using System;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using JalvaTec.Core.Win32;
using JalvaTec.tormeTro.Host.Domain.DatabaseConfigurationModule;
using JalvaTec.tormeTro.Host.Domain.Exceptions;
using JalvaTec.tormeTro.Host.Domain.HostInstallSettingsModule;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Security;
using JalvaTec.tormeTro.Host.Infra.Framework.EnvironmentSettings;
using JalvaTec.tormeTro.Host.Infra.Framework.EnvironmentSettings.DatabaseSettingsModule;
using Newtonsoft.Json;
using tormeTro.Host.Infra.Settings;
using Xunit;

namespace DataAccess.Tests
{
    /// <summary>
    /// A host joining a cluster takes the database settings of the main host (073) and the
    /// EnvironmentSettings part reads them back from the registry.
    /// </summary>
    [Collection(InstalledHost.Collection)]
    public class HostSettingsTests
    {
        private const string HostKey = @"SOFTWARE\JalvaTec\tormeTro\Host";

        /// <summary>
        /// The registry values under HostKey that hold the database providers and connection
        /// strings; they are read before the test and written back after it.
        /// </summary>
        private static readonly string[] DatabaseValues =
        {
            "DataProviderType", "PrintersMonitorConnectString", "CacheDataProviderType", "AccountsCacheConnectString",
            "Host360DataProviderType", "Host360ConnectionString", "LdapSyncCacheDataProviderType", "LdapSyncCacheConnectionString"
        };

        /// <summary>
        /// A SQL Server connection string as the main host serves it (023 HostInstallSettingsService):
        /// its password encrypted.
        /// </summary>
        private static string Served(string catalog) =>
            "Data Source=db-server;Initial Catalog=" + catalog + ";User ID=host;Password=" + Cryptography.Encrypt("pw-" + catalog);

        /// <summary>
        /// The LDAP sync cache is always on SQL Server; only the other three databases take the
        /// given provider, so passing SQL CE still leaves one database on SQL Server.
        /// </summary>
        private static HostInstallSettings MainHostSettings(DatabaseProviderType provider) => new HostInstallSettings
        {
            HostStrongName = "MAINHOSTSTRONGNAME",
            Workfolder = Settings.WorkFolder,
            HostDatabaseProviderType = provider,
            HostConnectionString = Served("tormeTroHost"),
            CacheDatabaseProviderType = provider,
            CacheConnectionString = Served("tormeTroHostCache"),
            Host360DatabaseProviderType = provider,
            Host360ConnectionString = Served("tormeTroHost360"),
            LdapSyncCacheDatabaseProviderType = DatabaseProviderType.MicrosoftSQLServer,
            LdapSyncCacheConnectionString = Served("tormeTroHostLdapSyncCache")
        };

        [Fact]
        public void TheSettingsOfAMainHostOnSqlServerAreWrittenWhereDatabaseSettingsReadsThem()
        {
            string[] before = Array.ConvertAll(DatabaseValues, name => Registry.Read(RegistryRoot.LocalMachine, HostKey, name, string.Empty));
            HostInstallSettings served = MainHostSettings(DatabaseProviderType.MicrosoftSQLCompactEdition);
            // The main host's settings service (059) on its fixed port; this host's loopback here.
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:56562/JalvaTec/tormeTro/Host/Settings/");
            listener.Start();
            Task.Run(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    // Closing the listener makes a pending GetContext throw one of these two
                    // exceptions, which ends the loop.
                    try { context = listener.GetContext(); } catch (HttpListenerException) { return; } catch (ObjectDisposedException) { return; }
                    // Serialised for each request from the current value of served, so the
                    // reassignment below is seen by later requests.
                    byte[] body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(served, Formatting.Indented));
                    context.Response.ContentType = "application/json";
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            });
            try
            {
                var service = new HostSettingsService("127.0.0.1");
                // Only a main host whose databases are all on SQL Server can be joined.
                Assert.Throws<InvalidHostSettingsException>(() => service.TestHostSettingsCommunication());

                // Switched to SQL Server for all four databases; requests made from here on
                // receive these settings.
                served = MainHostSettings(DatabaseProviderType.MicrosoftSQLServer);
                service.TestHostSettingsCommunication();
                service.SaveHostSettings();

                Assert.Equal(DatabaseProviderType.MicrosoftSQLServer, DatabaseSettings.HostDatabaseProviderType);
                Assert.Equal(DatabaseProviderType.MicrosoftSQLServer, DatabaseSettings.LdapSyncCacheDatabaseProviderType);
                // Served with the password encrypted and read back with it decrypted:
                // pw-tormeTroHost360 is the text Served encrypted for this catalog.
                Assert.Equal("Data Source=db-server;Initial Catalog=tormeTroHost360;User ID=host;Password=pw-tormeTroHost360", DatabaseSettings.Host360ConnectionString);
                Assert.Equal("Data Source=db-server;Initial Catalog=tormeTroHostCache;User ID=host;Password=pw-tormeTroHostCache", DatabaseSettings.HostCacheConnectionString);
            }
            finally
            {
                // Closing the listener first stops the serving loop; the registry values are
                // restored even when an assert fails.
                listener.Close();
                // The other tests of this run keep the SQL CE files.
                for (int i = 0; i < DatabaseValues.Length; i++)
                    Registry.Write(RegistryRoot.LocalMachine, HostKey, DatabaseValues[i], before[i]);
            }
        }
    }
}
