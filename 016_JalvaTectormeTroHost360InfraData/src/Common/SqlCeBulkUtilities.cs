/*
 * Bulk-inserts a DataTable's rows into a named SQL Server Compact table with SqlCeBulkCopy.
 */
using System.Data;
using ErikEJ.SqlCe;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Common
{
    public static class SqlCeBulkUtilities
    {
        public static void AddBulk(string connectionString, DataTable dataTable, string tableName)
        {
            // Rows with duplicate keys are skipped instead of failing the whole copy.
            var options = SqlCeBulkCopyOptions.Default | SqlCeBulkCopyOptions.IgnoreDuplicateKeys;

            using (var sqlCeBulkCopy = new SqlCeBulkCopy(connectionString, options))
            {
                sqlCeBulkCopy.BulkCopyTimeout = 660;
                sqlCeBulkCopy.DestinationTableName = tableName;
                sqlCeBulkCopy.WriteToServer(dataTable);
            }
        }
    }
}
