/*
 * Builds one process-wide connection string for the main host database and hands out data-access
 * providers bound to it. Instance creates the single DataManager under a lock on first use. Its
 * constructor reads the configured provider type and then does one of two things. For the Compact
 * Edition types it locates tormeTroHost.sdf under the registry install path and adds a decrypted
 * password; for the SQL Server types it takes the stored connection setting. GetDataBaseProvider
 * pairs that stored string with the matching provider kind, and because the string lives in static
 * fields it is fixed from the first Instance call onward.
 */
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Security;
using JalvaTec.Core.Win32;
using System;
using System.IO;

namespace JalvaTec.tormeTro.Host.Tools.DBManager.DataAcess
{
    internal class DataManager
    {
        /// <summary>
        /// Static, so every later Instance call returns this same object and therefore the
        /// connection string built when it was created.
        /// </summary>
        private static DataManager _currentDataManager;
        private static string _connectionString;
        private static Business.DataAccess.DataProviderType _dataProviderType;
        /// <summary>
        /// Guards the null check and the creation together, so two threads racing on the first call
        /// cannot build two instances and overwrite the static connection string.
        /// </summary>
        private static object _sync = new object();

        public static DataManager Instance()
        {
            lock (_sync)
            {
                if (_currentDataManager == null)
                {
                    _currentDataManager = new DataManager();
                }
            }
            return _currentDataManager;
        }

        private DataManager()
        {
            // _dataProviderType keeps a copy of the setting, but GetDataBaseProvider reads
            // Business.Settings.DataProviderType again, so the setting must not change after the
            // first Instance call or the provider kind and connection string may disagree.
            _dataProviderType = Business.Settings.DataProviderType;
            string _path = string.Empty;
            switch (Business.Settings.DataProviderType)
            {
                case Business.DataAccess.DataProviderType.OLEDBSQLCompactEdition:
                    // With PathInstall read as C:\Host the path becomes C:\Host\tormeTroHost.sdf;
                    // a missing value leaves only \tormeTroHost.sdf.
                    _path = Registry.Read(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "PathInstall", "")?.ToString() + "\\tormeTroHost.sdf";
                    if (!File.Exists(_path))
                        throw new Exception(ResourceHelper.GetString("DatabaseTormeTroHostNotFound"));

                    string oleDbPassword = Convert.ToString(Registry.Read(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "PrintersMonitorConnectString", ""));
                    // An empty registry value, or that one specific stored value, gives a
                    // connection string with no database password; anything else is decrypted and
                    // passed as SSCE:Database Password.
                    if (oleDbPassword == "" || oleDbPassword == "3i3v/v57gJA7Z/HVX0VVrW==")
                    {
                        _connectionString = string.Format("Provider=Microsoft.SQLSERVER.CE.OLEDB.4.0; Data Source={0}", _path);
                    }
                    else
                    {
                        _connectionString = string.Format("Provider=Microsoft.SQLSERVER.CE.OLEDB.4.0; Data Source={0}; SSCE:Database Password={1}", _path, Cryptography.Decrypt(oleDbPassword));
                    }
                    break;
                case Business.DataAccess.DataProviderType.MicrosoftSQLCompactEdition:
                    _path = Registry.Read(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "PathInstall", "")?.ToString() + "\\tormeTroHost.sdf";
                    if (!File.Exists(_path))
                        throw new Exception(ResourceHelper.GetString("DatabaseTormeTroHostNotFound"));

                    string password = Convert.ToString(Registry.Read(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "PrintersMonitorConnectString", ""));
                    // Unlike the OLE DB branch, the stored value is decrypted unconditionally,
                    // even when empty. HostDbManagerBusiness.ConfigPassword rewrites this registry
                    // value, so a changed password is seen only by a DataManager created after the
                    // change.
                    _connectionString = string.Format("Data Source={0};Password={1}", _path, Cryptography.Decrypt(password));
                    break;
                case Business.DataAccess.DataProviderType.MicrosoftSQLServer:
                    _connectionString = Business.Settings.PrintersMonitorConnectString;
                    break;
                case Business.DataAccess.DataProviderType.OLEDBSQLServer:
                    // Prepends the OLE DB provider key to the same setting that the native SQL
                    // Server branch uses unchanged.
                    _connectionString = "Provider=SQLOLEDB.1; " + Business.Settings.PrintersMonitorConnectString;
                    break;
                default:
                    // Any other provider type aborts construction, so Instance throws and stores
                    // nothing; the next Instance call tries again.
                    throw new Exception(ResourceHelper.GetString("ProviderAccessToData"));
             }
        }

        /// <summary>
        /// Creates a new provider on every call from the stored connection string. Both OLE DB
        /// types map to the OleDb provider, which is why the constructor puts a Provider key into
        /// their connection strings.
        /// </summary>
        public Core.DataAccess.DataBaseProvider GetDataBaseProvider()
        {
            switch (Business.Settings.DataProviderType)
            {
                case Business.DataAccess.DataProviderType.OLEDBSQLServer:
                    return Core.DataAccess.DataBaseProvider.CreateProvider(Core.DataAccess.DataBaseProviders.OleDb, _connectionString);
                case Business.DataAccess.DataProviderType.MicrosoftSQLCompactEdition:
                    return Core.DataAccess.DataBaseProvider.CreateProvider(Core.DataAccess.DataBaseProviders.SqlServerCe, _connectionString);
                case Business.DataAccess.DataProviderType.MicrosoftSQLServer:
                    return Core.DataAccess.DataBaseProvider.CreateProvider(Core.DataAccess.DataBaseProviders.SqlServer, _connectionString);
                case Business.DataAccess.DataProviderType.OLEDBSQLCompactEdition:
                    return Core.DataAccess.DataBaseProvider.CreateProvider(Core.DataAccess.DataBaseProviders.OleDb, _connectionString);
                default:
                    throw new Exception(ResourceHelper.GetString("ProviderAccessToData"));
            }
        }

    }
}
