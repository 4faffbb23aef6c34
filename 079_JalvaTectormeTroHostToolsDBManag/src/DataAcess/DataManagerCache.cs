/*
 * Works out once per process the connection string for the host cache database and hands out data
 * providers built on it. Instance() builds the single object lazily under a lock, and the private
 * constructor does all the work. That work reads the provider type from Settings, then takes the
 * install path and an encrypted password from the LocalMachine registry, or takes a connection
 * string from Settings. GetDataBaseProvider() later picks the provider kind from Settings again
 * and passes it the stored static string. Every failure in the constructor or the factory is
 * written to the Windows event log and then thrown again to the caller.
 */
namespace JalvaTec.tormeTro.Host.Tools.DBManager.DataAcess
{
    using System;
    using System.Diagnostics;
    using System.IO;

    using JalvaTec.Core.DataAccess;
    using JalvaTec.Core.Globalization;
    using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Security;
    using JalvaTec.Core.Win32;
    using JalvaTec.tormeTro.Host.Cache.Business;
    using JalvaTec.tormeTro.Host.Cache.Business.DataAccess;

    /// <summary>
    /// Data Manager
    /// </summary>
    internal class DataManagerCache
    {
        /// <summary>
        /// The _current data manager.
        /// </summary>
        private static DataManagerCache _currentDataManager;

        /// <summary>
        /// The _connection string.
        /// </summary>
        private static string _connectionString;

        /// <summary>
        /// The _data provider type.
        /// </summary>
        private static DataProviderType _dataProviderType;

        /// <summary>
        /// Gets ConnectionString.
        /// </summary>
        public static string ConnectionString => _connectionString;

        /// <summary>
        /// Retorna a instância do <see cref="DataManagerCache"/>.
        /// </summary>
        /// <returns>Instância do <see cref="DataManagerCache"/>.</returns>
        public static DataManagerCache Instance()
        {
            // The lock makes sure that two threads calling at the same moment create only one
            // instance.
            lock (_sync)
            {
                // If the constructor throws, the field stays null, so a later call runs the whole
                // setup again instead of keeping a broken instance.
                if (_currentDataManager == null)
                {
                    _currentDataManager = new DataManagerCache();
                }
            }

            return _currentDataManager;
        }

        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="DataManagerCache"/>.
        /// </summary>
        private DataManagerCache()
        {
            // Culture is set up before any resource lookup, because ResourceHelper.GetString below
            // builds the error messages.
            GlobalizationSettings.InitializeCulture();
            _dataProviderType = Settings.DataProviderType;
            var cachePath = string.Empty;
            try
            {
                switch (Settings.DataProviderType)
                {
                    case DataProviderType.OLEDBSQLCompactEdition:
                        // The path is the registry install folder plus the file name. When the
                        // value is missing, the empty default leaves the relative path
                        // "\tormeTroHostCache.sdf".
                        cachePath = Registry.Read(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "PathInstall", string.Empty) + @"\tormeTroHostCache.sdf";
                        // A missing file throws here. The catch at the end logs the message and
                        // throws it again.
                        if (!File.Exists(cachePath))
                        {
                            throw new Exception(ResourceHelper.GetString("DatabaseHostCacheNotFound"));
                        }

                        var connectCacheString = Convert.ToString(Registry.Read(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "AccountsCacheConnectString", string.Empty));
                        // An empty value, or the one fixed value compared here, gives a connection
                        // string with no database password. Any other value is decrypted and
                        // added.
                        if (connectCacheString == string.Empty || connectCacheString == "3i4j/d92bEF3G/GRQ1RZtQ==")
                        {
                            _connectionString = $"Provider=Microsoft.SQLSERVER.CE.OLEDB.4.0; Data Source={cachePath}";
                        }
                        else
                        {
                            _connectionString = $"Provider=Microsoft.SQLSERVER.CE.OLEDB.4.0; Data Source={cachePath}; SSCE:Database Password={Cryptography.Decrypt(connectCacheString)}";
                        }

                        break;

                    case DataProviderType.MicrosoftSQLCompactEdition:
                        cachePath = Registry.Read(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "PathInstall", string.Empty) + @"\tormeTroHostCache.sdf";
                        if (!File.Exists(cachePath))
                        {
                            throw new Exception(ResourceHelper.GetString("DatabaseTormeTroHostNotFound"));
                        }

                        var connectString = Convert.ToString(Registry.Read(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "AccountsCacheConnectString", string.Empty));
                        // Unlike the OLE DB case, this branch always decrypts the registry value,
                        // even when it is empty.
                        _connectionString = $"Data Source={cachePath};Password={Cryptography.Decrypt(connectString)}";
                        break;

                    case DataProviderType.MicrosoftSQLServer:
                        // The Settings value is used exactly as stored, with nothing decrypted
                        // here.
                        _connectionString = Settings.AccountsCacheConnectString;
                        break;

                    case DataProviderType.OLEDBSQLServer:
                        // The Settings string is prefixed with the SQLOLEDB provider name so that
                        // the OLE DB layer can open it.
                        _connectionString = $"Provider=SQLOLEDB.1; {Settings.AccountsCacheConnectString}";
                        break;

                    default:
                        // Any provider type not listed leaves the connection string unset and
                        // fails construction.
                        throw new Exception(ResourceHelper.GetString("ProviderAccessToData"));
                }
            }
            catch (Exception ex)
            {
                // A bare throw keeps the original stack trace after the message has been logged.
                EventLog.WriteEntry("JalvaTec tormeTro Host", ex.Message, EventLogEntryType.Error);
                throw;
            }
        }

        /// <summary>
        /// Retorna o provedor de acesso a dados.
        /// </summary>
        /// <returns>Provedor de acesso a dados.</returns>
        public DataBaseProvider GetDataBaseProvider()
        {
            // The provider kind comes from Settings.DataProviderType read now, not from the field
            // saved when the instance was built.
            GlobalizationSettings.InitializeCulture();
            try
            {
                switch (Settings.DataProviderType)
                {
                    case DataProviderType.OLEDBSQLServer:
                        // Both OLE DB types use the OleDb factory. Only the string built in the
                        // constructor differs between them.
                        return DataBaseProvider.CreateProvider(DataBaseProviders.OleDb, _connectionString);
                    case DataProviderType.MicrosoftSQLCompactEdition:
                        return DataBaseProvider.CreateProvider(DataBaseProviders.SqlServerCe, _connectionString);
                    case DataProviderType.MicrosoftSQLServer:
                        return DataBaseProvider.CreateProvider(DataBaseProviders.SqlServer, _connectionString);
                    case DataProviderType.OLEDBSQLCompactEdition:
                        return DataBaseProvider.CreateProvider(DataBaseProviders.OleDb, _connectionString);
                    default:
                        throw new Exception(ResourceHelper.GetString("ProviderAccessToData"));
                }
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry("JalvaTec tormeTro Host", ex.Message, EventLogEntryType.Error);
                throw;
            }
        }

        /// <summary>
        /// The _sync.
        /// </summary>
        private static object _sync = new object();
    }
}
