/*
 * Stores and looks up printer shared names through the ambient Host360Context. Bulk inserts choose
 * a SQL Server Compact path or a batch-extension path by the type of the connection.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.SqlServerCe;
using System.Linq;
using ndd.EntityFramework.Extensions;
using JalvaTec.tormeTro.Host._360.Domain.PrintersModule;
using JalvaTec.tormeTro.Host._360.Infra.Data.EF.Common;
using JalvaTec.tormeTro.Host.Infra.EFManager;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF
{
    public class PrinterSharedNamesRepository : IPrinterSharedNamesRepository
    {
        private readonly IAmbientDbContextLocator _ambientDbContextLocator;

        /// <summary>
        /// Resolved on every access, so each call uses the context that is ambient at that moment.
        /// </summary>
        private Host360Context DBContext
        {
            get { return _ambientDbContextLocator.Get<Host360Context>(); }
        }

        public PrinterSharedNamesRepository(IAmbientDbContextLocator ambientDbContextLocator)
        {
            _ambientDbContextLocator = ambientDbContextLocator;
        }

        public IEnumerable<PrinterSharedName> RetrieveAll()
        {
            // Returned without running; the query executes when the caller enumerates it.
            return DBContext.PrinterSharedNames;
        }

        public void AddBulk(IEnumerable<PrinterSharedName> printerSharedNamesToAdd)
        {
            // An empty input inserts nothing.
            if (printerSharedNamesToAdd.Any())
            {
                //BulkInsert method is not available using SQL Server Compact
                //if using EDM, BulkInsert with SQL Server also cause performance issues, better using BulkCopy
                if (DBContext.Database.Connection is SqlCeConnection)
                    AddBulkSqlCe(printerSharedNamesToAdd);
                else
                    EFBatchOperation
                        .For(DBContext, DBContext.PrinterSharedNames)
                        .InsertAll(printerSharedNamesToAdd);
            }
        }

        /// <summary>
        /// Each name becomes a row with its PrinterID, sent in one bulk call using the context's
        /// connection string.
        /// </summary>
        private void AddBulkSqlCe(IEnumerable<PrinterSharedName> printerSharedNamesToAdd)
        {
            var dataTable = new DataTable();
            dataTable.Columns.Add(new DataColumn("SharedName", typeof(string)));
            dataTable.Columns.Add(new DataColumn("PrinterID", typeof(int)));

            foreach (var printerSharedName in printerSharedNamesToAdd)
            {
                var dr = dataTable.NewRow();
                dr["SharedName"] = printerSharedName.SharedName;
                dr["PrinterID"] = printerSharedName.PrinterID;
                dataTable.Rows.Add(dr);
            }

            SqlCeBulkUtilities.AddBulk(DBContext.Database.Connection.ConnectionString, dataTable, "PrinterSharedNames");
        }

        public PrinterSharedName RetrieveBySharedName(string sharedName)
        {
            // Returns null if the name is unknown; a match comes with its Printer loaded.
            return DBContext.PrinterSharedNames.Include(ps => ps.Printer).FirstOrDefault(ps => ps.SharedName == sharedName);
        }

        public void DeleteAll()
        {
            // Removes every row, using raw SQL outside the context's change tracking.
            DBContext.Database.ExecuteSqlCommand("DELETE FROM PrinterSharedNames");
        }
    }
}
