/*
 * Maps a provider setting to the matching ADO.NET connection, either SQL Server Compact or full
 * SQL Server, for the host context to run on.
 */
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using JalvaTec.tormeTro.Host.Domain.DatabaseConfigurationModule;
using JalvaTec.tormeTro.Host.Domain.Exceptions;

namespace JalvaTec.tormeTro.Host.Infra.Data.EF.HostContextModule.Common
{
    public class HostDbConnectionFactory
    {
        /// <summary>
        /// Returns an unopened connection built from the string as given; any provider value other
        /// than the two listed throws DatabaseNotConfiguredException.
        /// </summary>
        public static DbConnection GetDbConnection(string connectionString, DatabaseProviderType dbProviderType)
        {
            switch (dbProviderType)
            {
                case DatabaseProviderType.MicrosoftSQLCompactEdition:
                    return new SqlCeConnection(connectionString);
                case DatabaseProviderType.MicrosoftSQLServer:
                    return new SqlConnection(connectionString);
                default:
                    throw new DatabaseNotConfiguredException();
            }
        }
    }
}
