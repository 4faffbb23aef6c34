/*
 * Enumerates the database providers: SQL Server Compact Edition and SQL Server, each with a
 * Microsoft and an OLEDB member; zero is NotConfig.
 */
namespace JalvaTec.tormeTro.Host.Domain.DatabaseConfigurationModule
{
    public enum DatabaseProviderType
    {
        NotConfig = 0,
        MicrosoftSQLCompactEdition = 1,
        OLEDBSQLCompactEdition = 2,
        MicrosoftSQLServer = 3,
        OLEDBSQLServer = 4
    }
}
