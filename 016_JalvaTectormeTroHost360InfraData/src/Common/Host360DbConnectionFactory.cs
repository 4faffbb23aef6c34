/*
 * Turns a connection string and the configured provider into an unopened ADO.NET connection,
 * either SQL Server Compact or SQL Server, and refuses any other provider.
 */
using JalvaTec.tormeTro.Host.Domain.DatabaseConfigurationModule;
using JalvaTec.tormeTro.Host.Domain.Exceptions;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.SqlServerCe;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Common
{
    public class Host360DbConnectionFactory
    {
        public static DbConnection GetDbConnection(string connectionString, DatabaseProviderType dbProviderType)
        {
            switch (dbProviderType)
            {
                case DatabaseProviderType.MicrosoftSQLCompactEdition:
                    return new SqlCeConnection(connectionString);
                case DatabaseProviderType.MicrosoftSQLServer:
                    return new SqlConnection(connectionString);
                // Any other enum value ends here with DatabaseNotConfiguredException rather than a
                // null connection.
                default:
                    throw new DatabaseNotConfiguredException();
            }
        }
    }
}
