namespace JalvaTec.tormeTro.Host.Tools.DBManager.DataAcess
{
    using System;
    using System.Diagnostics;

    using JalvaTec.Core.DataAccess;
    using JalvaTec.Core.Globalization;
    using JalvaTec.tormeTro.Host.Domain.DatabaseConfigurationModule;
    using JalvaTec.tormeTro.Host.Infra.Framework.EnvironmentSettings.DatabaseSettingsModule;

    /// <summary>
    /// Fornecedor de acesso a dados
    /// </summary>
    public class DataManagerHost360
    {
        /// <summary>
        /// DataManager
        /// </summary>
        private static DataManagerHost360 _currentDataManager;

        /// <summary>
        /// ConnectionString
        /// </summary>
        private static string _connectionString;

        /// <summary>
        /// DataProviderType
        /// </summary>
        private static DatabaseProviderType _dataProviderType;

        /// <summary>
        /// Retorna a instância do <see cref="DataManagerHost360"/>.
        /// </summary>
        /// <returns>Instância do <see cref="DataManagerHost360"/>.</returns>
        public static DataManagerHost360 Instance()
        {
            // The lock makes the null check and the construction one step, so concurrent first
            // callers share one instance.
            lock (_lock)
            {
                if (_currentDataManager == null)
                {
                    _currentDataManager = new DataManagerHost360();
                }
            }

            return _currentDataManager;
        }

        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="DataManagerHost360"/>.
        /// </summary>
        private DataManagerHost360()
        {
            // Both settings are read once, when the single instance is created. Later changes are
            // not seen by this instance.
            _dataProviderType = DatabaseSettings.Host360DatabaseProviderType;
            _connectionString = DatabaseSettings.Host360ConnectionString;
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
                switch (_dataProviderType)
                {
                    // NotConfig falls through to SQL CE, so an unconfigured type still yields a
                    // SQL CE provider over the configured connection string.
                    case DatabaseProviderType.NotConfig:
                    case DatabaseProviderType.MicrosoftSQLCompactEdition:
                        return DataBaseProvider.CreateProvider(DataBaseProviders.SqlServerCe, _connectionString);
                    case DatabaseProviderType.MicrosoftSQLServer:
                        return DataBaseProvider.CreateProvider(DataBaseProviders.SqlServer, _connectionString);
                    default:
                        // Any other provider type fails here and is logged by the catch below.
                        throw new Exception(ResourceHelper.GetString("ProviderAccessToData"));
                }
            }
            catch (Exception ex)
            {
                // The message goes to the event log, and then the exception is rethrown with its
                // stack intact.
                EventLog.WriteEntry("JalvaTec tormeTro Host", ex.Message, EventLogEntryType.Error);
                throw;
            }
        }

        /// <summary>
        ///     The _lock.
        /// </summary>
        private static object _lock = new object();
    }
}
