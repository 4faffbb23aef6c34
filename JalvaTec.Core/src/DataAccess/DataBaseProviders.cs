namespace JalvaTec.Core.DataAccess
{
    /// <summary>
    /// ADO.NET provider behind a <see cref="DataBaseProvider"/>.
    /// </summary>
    public enum DataBaseProviders
    {
        /// <summary>SQL Server through System.Data.SqlClient.</summary>
        SqlServer,

        /// <summary>Any OLE DB provider named in the connection string (SQLOLEDB, SQL CE OLE DB).</summary>
        OleDb,

        /// <summary>SQL Server Compact through System.Data.SqlServerCe.</summary>
        SqlServerCe
    }
}
