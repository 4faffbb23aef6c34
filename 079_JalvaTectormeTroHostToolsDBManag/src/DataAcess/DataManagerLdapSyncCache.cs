/*
 * Works out the connection string for the LDAP sync cache database once per process and builds
 * data providers from it. Instance() creates the single object lazily under a lock. The
 * constructor reads the provider type from the LocalMachine registry and then builds the string
 * either for a local .sdf file or for SQL Server, decrypting the stored password.
 * GetDataBaseProvider() switches on that stored type and logs any failure to the event log before
 * throwing it again.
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
    using JalvaTec.tormeTro.Host.Business.DataAccess;

    /// <summary>
    /// Data Manager
    /// </summary>
    public class DataManagerLdapSyncCache
    {
        /// <summary>
        /// The _current data manager.
        /// </summary>
        private static DataManagerLdapSyncCache _currentDataManager;

        /// <summary>
        /// The _connection string.
        /// </summary>
        private static string _connectionString;

        /// <summary>
        /// The _data provider type.
        /// </summary>
        private static DataProviderType _dataProviderType;

        /// <summary>
        /// Retorna a instância do <see cref="DataManagerLdapSyncCache"/>.
        /// </summary>
        /// <returns>Instância do <see cref="DataManagerLdapSyncCache"/>.</returns>
        public static DataManagerLdapSyncCache Instance()
        {
            // The lock lets only one thread create the instance. A constructor that throws leaves
            // the field null, so a later call tries again.
            lock (_lock)
            {
                if (_currentDataManager == null)
                {
                    _currentDataManager = new DataManagerLdapSyncCache();
                }
            }

            return _currentDataManager;
        }

        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="DataManagerLdapSyncCache"/>.
        /// </summary>
        private DataManagerLdapSyncCache()
        {
            // When the registry value is missing, the default is the numeric form ("d") of
            // MicrosoftSQLCompactEdition.
            var dataProviderType = Convert.ToString(Registry.Read(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host"
                , "LdapSyncCacheDataProviderType", DataProviderType.MicrosoftSQLCompactEdition.ToString("d")));
            // Enum.Parse accepts either an enum name or a number. Text it cannot read throws here,
            // and because this constructor has no catch, nothing is written to the event log.
            _dataProviderType = (DataProviderType)Enum.Parse(typeof(DataProviderType), dataProviderType);
            
            if (_dataProviderType == DataProviderType.MicrosoftSQLCompactEdition)
            {
                // The .sdf file is looked for in the registry install folder. A missing file
                // throws before any password is read.
                var cachePath = Registry.Read(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "PathInstall", string.Empty) + @"\tormeTroHostLdapSyncCache.sdf";
                if (!File.Exists(cachePath))
                {
                    throw new Exception(ResourceHelper.GetString("DatabaseTormeTroHostNotFound"));
                }

                var connectString = Convert.ToString(Registry.Read(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "LdapSyncCacheConnectionString", string.Empty));
                _connectionString = $"Data Source={cachePath};Password={Cryptography.Decrypt(connectString)}";
               
                // The early return keeps the SQL Server branch below from running for the compact
                // edition.
                return;
            }

            if (_dataProviderType == DataProviderType.MicrosoftSQLServer)
            {
                var connectString = Convert.ToString(Registry.Read(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host"
                    , "LdapSyncCacheConnectionString", string.Empty));
                    
                // An empty registry value is kept as an empty connection string, and the failure
                // shows up only when a provider tries to connect.
                if (connectString == string.Empty)
                {
                    _connectionString = string.Empty;
                    return;
                }

                // A string with no password part is used unchanged.
                if (!connectString.Contains("Password"))
                {
                    _connectionString = connectString;
                    return;
                }

                // The 9 skips the length of "Password=". For "Data Source=srv;Password=abc;User
                // Id=u", "Password=" starts at 16, so the start is 25, the next ";" is at 28, and
                // the password is "abc".
                var cacheStartIndex = connectString.IndexOf("Password=") + 9;
                var cacheEndIndex = connectString.IndexOf(";", cacheStartIndex);
                // When the password is the last part and has no trailing ";", it runs to the end
                // of the string.
                if (cacheEndIndex < 0) cacheEndIndex = connectString.Length;
                var password = connectString.Substring(cacheStartIndex, cacheEndIndex - cacheStartIndex);

                // The encrypted text is replaced with its decrypted form, and the rest of the
                // string stays as stored.
                _connectionString = connectString.Replace(password, Cryptography.Decrypt(password));
            }
        }

        /// <summary>
        /// Retorna o provedor de acesso a dados.
        /// </summary>
        /// <returns>Provedor de acesso a dados.</returns>
        public DataBaseProvider GetDataBaseProvider()
        {
            GlobalizationSettings.InitializeCulture();
            try
            {
                // For any other type, the constructor left the connection string unset, and this
                // switch throws through the default case.
                switch (_dataProviderType)
                {
                    case DataProviderType.MicrosoftSQLCompactEdition:
                        return DataBaseProvider.CreateProvider(DataBaseProviders.SqlServerCe, _connectionString);
                    case DataProviderType.MicrosoftSQLServer:
                        return DataBaseProvider.CreateProvider(DataBaseProviders.SqlServer, _connectionString);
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
        /// The _lock.
        /// </summary>
        private static object _lock = new object();
    }
}
