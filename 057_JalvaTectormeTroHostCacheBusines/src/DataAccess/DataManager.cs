/*
 * Builds the connection string for the host cache database once per process and hands out database
 * providers configured with it. The first Instance() call runs the private constructor under a
 * lock. The constructor reads Settings.DataProviderType and, for the two compact-edition types,
 * the install path and stored password from the registry, then keeps the result in static fields.
 * GetDataBaseProvider maps the provider type to a DataBaseProvider factory call that uses that
 * stored string. Failures in either step are written to the Windows event log and then rethrown.
 */
using System;
using System.Diagnostics;
using System.Security;
using JalvaTec.Core.DataAccess;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Security;
using JalvaTec.Core.Win32;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess
{
    internal class DataManager
    {
        /// <summary>
        /// Set only after the constructor finishes without throwing, so a failed construction
        /// leaves it null and the next Instance() call runs the whole setup again.
        /// </summary>
        private static DataManager _currentDataManager;
        private static readonly object _sync = new object();
        /// <summary>
        /// Static and written only by the constructor, so it keeps the string built on first use
        /// for the life of the process; ConnectionString returns null until Instance() has run.
        /// </summary>
        private static string _connectionString;

        private static DataProviderType _dataProviderType;

        public static string ConnectionString
        {
            get { return _connectionString; }
        }

        /// <summary>
        ///     Inicializa uma nova instância da classe <see cref="DataManager" />.
        /// </summary>
        /// <returns></returns>
        public static DataManager Instance()
        {
            // The lock serializes the null check and creation, so concurrent first callers build
            // one instance and read the registry once.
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
        /// Constrói a string de conexão com o banco de dados.
        /// </summary>
        private DataManager()
        {
            _dataProviderType = Settings.DataProviderType;

            string databasePath = string.Empty;

            try
            {
                switch (Settings.DataProviderType)
                {
                    case DataProviderType.OLEDBSQLCompactEdition:
                        // The compact database file must sit in the install folder given by the
                        // PathInstall registry value; if that value is empty, the path becomes
                        // "\tormeTroHostCache.sdf".
                        databasePath = $"{Registry.Read(RegistryRoot.LocalMachine, "Software\\JalvaTec\\tormeTro\\Host", "PathInstall", "")}\\tormeTroHostCache.sdf";

                        // A missing file throws here; the catch below logs the message and
                        // rethrows, so Instance() fails as well.
                        if (!System.IO.File.Exists(databasePath))
                            throw new Exception("Banco de dados tormeTroHostCache.sdf não encontrado no diretório de instalação.");

                        // The registry read falls back to an empty string when the value is
                        // absent, and Convert.ToString gives text for the comparisons below.
                        var encryptedPassword = Convert.ToString(Registry.Read(RegistryRoot.LocalMachine,
                            "Software\\JalvaTec\\tormeTro\\Host", "AccountsCacheConnectString", ""));

                        // Either an empty value or this one fixed stored value gives a connection
                        // string with no database password; any other value is decrypted and added
                        // as the password.
                        if ("" == encryptedPassword || "3i3v/v57gJA7Z/HVX0VVrW==" == encryptedPassword)
                        {
                            //acesso anterior ao sql ce sem senha
                            _connectionString = $"Provider=Microsoft.SQLSERVER.CE.OLEDB.4.0; Data Source={databasePath}";
                        }
                        else
                        {
                            _connectionString = $"Provider=Microsoft.SQLSERVER.CE.OLEDB.4.0; Data Source={databasePath}; SSCE:Database Password={Cryptography.Decrypt(encryptedPassword)}";
                        }

                        break;

                    // Same file location as the OLE DB case, but an ADO.NET-style string, and the
                    // stored value is always decrypted because this case has no empty-value
                    // branch.
                    case DataProviderType.MicrosoftSQLCompactEdition:
                        databasePath = $"{Registry.Read(RegistryRoot.LocalMachine, "Software\\JalvaTec\\tormeTro\\Host", "PathInstall", "")}\\tormeTroHostCache.sdf";

                        if (!System.IO.File.Exists(databasePath))
                            throw new Exception("Banco de dados tormeTroHost.sdf não encontrado no diretório de instalação.");

                        var encoreparam = Convert.ToString(Registry.Read(RegistryRoot.LocalMachine, "Software\\JalvaTec\\tormeTro\\Host", "AccountsCacheConnectString", ""));

                        _connectionString = $"Data Source={databasePath};Password={Cryptography.Decrypt(encoreparam)}";

                        break;

                    case DataProviderType.MicrosoftSQLServer:

                        // The configured string is used as is, while the OLE DB case below puts a
                        // provider clause in front of the same setting, so that setting must not
                        // already contain one.
                        _connectionString = Settings.AccountsCacheConnectString;

                        break;

                    case DataProviderType.OLEDBSQLServer:

                        _connectionString = "Provider=SQLOLEDB.1; " + Settings.AccountsCacheConnectString;

                        break;

                    default:
                        throw new Exception("Provedor de acesso a dados não configurado corretamente.");
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged; throw rethrows the original exception with its stack
                // trace.
                EventLog.WriteEntry("JalvaTec tormeTro Host", ex.Message, EventLogEntryType.Error);
                throw;
            }
        }

        /// <summary>
        /// Cria e configura o provedor.
        /// </summary>
        /// <returns></returns>
        public DataBaseProvider GetDataBaseProvider()
        {
            try
            {
                // The provider type is read again from Settings here, while the connection string
                // was fixed at construction. Both OLE DB types use the OleDb factory and differ
                // only in that string.
                switch (Settings.DataProviderType)
                {
                    case DataProviderType.OLEDBSQLServer:
                        return DataBaseProvider.CreateProvider(DataBaseProviders.OleDb,
                            _connectionString);

                    case DataProviderType.MicrosoftSQLCompactEdition:
                        return DataBaseProvider.CreateProvider(DataBaseProviders.SqlServerCe,
                            _connectionString);

                    case DataProviderType.MicrosoftSQLServer:
                        return DataBaseProvider.CreateProvider(DataBaseProviders.SqlServer,
                            _connectionString);

                    case DataProviderType.OLEDBSQLCompactEdition:
                        return DataBaseProvider.CreateProvider(DataBaseProviders.OleDb,
                            _connectionString);

                    default:
                        throw new Exception("Provedor de acesso a dados não configurado corretamente.");
                }
            }
            catch (Exception err)
            {
                EventLog.WriteEntry("JalvaTec tormeTro Host", err.Message, EventLogEntryType.Error);
                throw err;
            }
        }
    }
}
