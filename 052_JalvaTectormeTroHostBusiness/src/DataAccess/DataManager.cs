/*
 * Builds one connection string for the whole process from Settings and the registry, then hands
 * out database providers that use it. Instance() creates the singleton lazily under a lock. The
 * private constructor chooses the connection string by provider type and, for Compact Edition,
 * checks that the database file exists. GetDataBaseProvider maps the provider type to a provider
 * kind and creates a provider with the stored string. The constructor runs once per process, so
 * later changes to settings or registry values are not seen.
 */
using System;
using JalvaTec.Core.DataAccess;
using JalvaTec.Core.Win32;
using JalvaTec.Core.Security;
using System.IO;
using JalvaTec.Core.Globalization;

namespace JalvaTec.tormeTro.Host.Business.DataAccess
{
    internal class DataManager
    {
        #region Singleton
        /// <summary>
        /// Lock object that guards creation of the single instance.
        /// </summary>
        static object _sync = new object();
        static DataManager _currentDataManager = null;

        /// <summary>
        /// Static and set once by the constructor. Every GetDataBaseProvider call reads it, so all
        /// callers share the same string.
        /// </summary>
        static string _connectionString;
        static DataProviderType _dataProviderType;

        /// <summary>
        /// GetInstance
        /// </summary>
        /// <returns></returns>
        public static DataManager Instance()
        {
            // The null check and the creation both happen inside the lock, so concurrent first
            // calls build only one DataManager. If the constructor throws, the field stays null
            // and the next call tries again.
            lock (_sync)
            {
                if (_currentDataManager == null)
                {
                    _currentDataManager = new DataManager();
                }
            }

            return _currentDataManager;
        }

        /// <summary>
        /// Construtora interna
        /// </summary>
        private DataManager()
        {
            _dataProviderType = Settings.DataProviderType;
            string pathTormeTroHost = string.Empty;

            // Both Compact Edition branches expect tormeTroHost.sdf under the PathInstall registry
            // value. If the file is missing, they throw a localized error before any connection
            // string is set.
            switch (Settings.DataProviderType)
            {
                case DataProviderType.OLEDBSQLCompactEdition:
                    pathTormeTroHost = Convert.ToString(Registry.Read(RegistryRoot.LocalMachine, "Software\\JalvaTec\\tormeTro\\Host", "PathInstall", "")) +
                                        @"\tormeTroHost.sdf";
                    if (!File.Exists(pathTormeTroHost))
                        throw new Exception(ResourceHelper.GetString("DatabaseTormeTroHostNotFound"));

                    string defaultValue = Convert.ToString(Registry.Read(RegistryRoot.LocalMachine, "Software\\JalvaTec\\tormeTro\\Host", "PrintersMonitorConnectString", ""));
                    // An empty registry value, or one equal to this fixed stored value, gives a
                    // connection string with no password. Any other value is decrypted and passed
                    // as the database password.
                    if (defaultValue == "" || defaultValue == "3i4j/d92bEF3G/GRQ1RZtQ==")
                    {
                        _connectionString = string.Format("Provider=Microsoft.SQLSERVER.CE.OLEDB.4.0; Data Source={0}", pathTormeTroHost);
                    }
                    else
                    {
                        _connectionString = string.Format("Provider=Microsoft.SQLSERVER.CE.OLEDB.4.0; Data Source={0}; SSCE:Database Password={1}",
                                            pathTormeTroHost, JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Security.Cryptography.Decrypt(defaultValue));
                    }
                    break;
                case DataProviderType.MicrosoftSQLCompactEdition:
                    pathTormeTroHost = Convert.ToString(Registry.Read(RegistryRoot.LocalMachine, "Software\\JalvaTec\\tormeTro\\Host", "PathInstall", "")) +
                                        @"\tormeTroHost.sdf";
                    if (!File.Exists(pathTormeTroHost))
                        throw new Exception(ResourceHelper.GetString("DatabaseTormeTroHostNotFound"));

                    // Unlike the OLE DB branch above, this branch always decrypts and appends the
                    // password, even when the registry value is empty.
                    string val = Convert.ToString(Registry.Read(RegistryRoot.LocalMachine, "Software\\JalvaTec\\tormeTro\\Host", "PrintersMonitorConnectString", ""));
                    _connectionString = string.Format("Data Source={0};Password={1}",
                                                        pathTormeTroHost, JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Security.Cryptography.Decrypt(val));
                    break;
                case DataProviderType.MicrosoftSQLServer:
                    // The SQL Server branches take the connection string from Settings as it is.
                    // The OLE DB variant puts the SQLOLEDB provider name in front of it.
                    _connectionString = Settings.PrintersMonitorConnectString;
                    break;
                case DataProviderType.OLEDBSQLServer:
                    _connectionString = "Provider=SQLOLEDB.1; " + Settings.PrintersMonitorConnectString;
                    break;
                // Any other provider type stops construction with a localized error, so Instance()
                // throws as well.
                default:
                    throw new Exception(ResourceHelper.GetString("ProviderAccessToData"));
            }
        }

        /// <summary>
        /// Creates a provider for the stored connection string. Both OLE DB types use the OleDb
        /// provider kind, and the Compact Edition OLE DB provider is named inside the connection
        /// string. The switch reads Settings.DataProviderType again, so that value must still match
        /// the one the constructor used to build the string.
        /// </summary>
        public DataBaseProvider GetDataBaseProvider()
        {
            switch (Settings.DataProviderType)
            {
                case DataProviderType.OLEDBSQLServer:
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

        #endregion
    }
}
