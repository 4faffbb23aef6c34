/*
 * Copies every row of a DataTable into the named SQL Server Compact table in one bulk operation,
 * using a connection built from the given string instead of the Entity Framework context.
 */
using ErikEJ.SqlCe;
using System.Data;

namespace JalvaTec.tormeTro.Host._360.LdapSync.Infra.Data.EF.Common
{
    public static class SqlCeBulkUtilities
    {
        public static void AddBulk(string connectionString, DataTable dataTable, string tableName)
        {
            SqlCeBulkCopyOptions options = 0;
            // Because the flags start at zero, KeepNulls is the only option set, so nulls in the
            // DataTable stay null instead of taking column defaults.
            int uBulkCopyFlags = (int)options | (int)SqlCeBulkCopyOptions.KeepNulls;
            options = (SqlCeBulkCopyOptions)uBulkCopyFlags;

            using (var bulkCopy = new SqlCeBulkCopy(connectionString, options))
            {
                bulkCopy.BulkCopyTimeout = 660;

                bulkCopy.DestinationTableName = tableName;
                bulkCopy.WriteToServer(dataTable);
            }
        }
    }
}
