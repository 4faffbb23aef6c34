/*
 * Chooses a SQL Server or SQL Compact Edition provider. Zero, NotConfig, is also an unset field's
 * default.
 */
namespace JalvaTec.tormeTro.Host.Business.DataAccess
{
    public enum DataProviderType
    {
        NotConfig               = 0,
        MicrosoftSQLCompactEdition = 1,
        OLEDBSQLCompactEdition  = 2,
        MicrosoftSQLServer      = 3,
        OLEDBSQLServer          = 4
    }
}
