namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess
{
    /// <summary>
    /// Selects the storage engine and client. NotConfig (0) is the default value of the enum.
    /// </summary>
    public enum DataProviderType
    {
        NotConfig = 0,                   // Not Configured
        MicrosoftSQLCompactEdition = 1,  // SQL Server CE using the managed client
        OLEDBSQLCompactEdition = 2,      // SQL Server CE using OLE DB
        MicrosoftSQLServer = 3,          // SQL Server using the managed client
        OLEDBSQLServer = 4,              // SQL Server using OLE DB
    }
}
