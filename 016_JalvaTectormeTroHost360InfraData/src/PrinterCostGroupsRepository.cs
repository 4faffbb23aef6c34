/*
 * Stores and reads printer cost groups and their paper-size costs through whichever Host360Context
 * the ambient locator supplies. Bulk writes pick a SQL Server Compact path or a batch-extension
 * path by the type of the context's connection. Adding groups inserts the groups first, then reads
 * them back by PrimaryKeyDC so the service can pair them with the paper-size costs to insert.
 * Reads and deletes by key list are split into batches whose size comes from the parameters
 * repository. Bulk deletes clear Printers' references to a batch before removing its groups.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.SqlServerCe;
using System.Linq;
using System.Text;
using ndd.EntityFramework.Extensions;
using JalvaTec.tormeTro.Host._360.Domain.ParametersModule;
using JalvaTec.tormeTro.Host._360.Domain.PrintersModule.PrinterCostGroupsModule;
using JalvaTec.tormeTro.Host._360.Infra.Data.EF.Common;
using JalvaTec.tormeTro.Host._360.Infra.Data.EF.RepositoryServices;
using JalvaTec.tormeTro.Host.Infra.EFManager;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF
{
    public class PrinterCostGroupsRepository : IPrinterCostGroupsRepository
    {

        /// <summary>
        /// The repository holds no context of its own; every operation asks this locator for the
        /// current one.
        /// </summary>
        private readonly IAmbientDbContextLocator _ambientDbContextLocator;
        /// <summary>
        /// Supplies the batch size for the IN-list operations, and is also passed to the service
        /// that updates paper-size costs.
        /// </summary>
        private readonly IParametersRepository _parametersRepository;

        /// <summary>
        /// Resolved on every access, so each call works on whatever Host360Context is ambient at
        /// that moment.
        /// </summary>
        private Host360Context DBContext
        {
            get { return _ambientDbContextLocator.Get<Host360Context>(); }
        }

        public PrinterCostGroupsRepository(IAmbientDbContextLocator ambientDbContextLocator, IParametersRepository parametersRepository)
        {
            _ambientDbContextLocator = ambientDbContextLocator;
            _parametersRepository = parametersRepository;
        }

        public IEnumerable<PrinterCostGroup> RetrieveAll()
        {
            // The query is not run here; it runs when the caller enumerates it, and each group
            // comes with its PaperSizeCosts loaded eagerly.
            return DBContext.PrinterCostGroups.Include(pg => pg.PaperSizeCosts);
        }

        public IEnumerable<PrinterCostGroup> RetrieveManyByPrimaryKeyDC(IEnumerable<int> primaryKeyDCsToRetrieve)
        {
            // A Contains over a local list becomes an SQL IN list, so the keys are sent in chunks
            // of this size.
            var inOperationBatchSize = DatabaseQuerySettingsRepositoryService.GetIn_SqlOperationBatchSize(_parametersRepository);
            var printerCostGroupsRetrieved = new List<PrinterCostGroup>();

            var skipIndex = 0;
            // The loop body runs at least once, so an empty key list still issues one query, which
            // returns nothing. With 2500 keys and a batch size of 1000, skipIndex goes 1000, 2000,
            // 2500 and three queries run.
            do
            {
                // The input sequence is enumerated again on every pass (Skip here, Count in the
                // loop test), so a deferred sequence is evaluated each time.
                var batchToRetrieve = primaryKeyDCsToRetrieve.Skip(skipIndex).Take(inOperationBatchSize).ToList();

                var costGroupsBatchRetrieved = DBContext.PrinterCostGroups.Include(pg => pg.PaperSizeCosts).Where(pg => batchToRetrieve.Contains(pg.PrimaryKeyDC)).ToList();
                skipIndex += batchToRetrieve.Count;

                printerCostGroupsRetrieved.AddRange(costGroupsBatchRetrieved);
            } while (skipIndex < primaryKeyDCsToRetrieve.Count());

            return printerCostGroupsRetrieved;
        }

        public void AddBulk(IEnumerable<PrinterCostGroup> printerCostGroupsToAdd)
        {
            // An empty input writes nothing, not even paper-size costs.
            if (printerCostGroupsToAdd.Any())
            {
                //BulkInsert method is not available using SQL Server Compact
                //if using EDM, BulkInsert with SQL Server also cause performance issues, better using BulkCopy
                if (DBContext.Database.Connection is SqlCeConnection)
                    AddBulkSqlCe(printerCostGroupsToAdd);
                else
                    EFBatchOperation.For(DBContext, DBContext.PrinterCostGroups).InsertAll(printerCostGroupsToAdd);
                // Runs after the groups are stored because it reads them back from the database;
                // only groups that carry at least one paper-size cost are passed on.
                AddBulkPaperSizeCosts(printerCostGroupsToAdd.Where(pg => pg.PaperSizeCosts.Any()));
            }
        }

        /// <summary>
        /// Builds one in-memory row per group and hands the table to the bulk utility with the
        /// context's connection string. PrinterCostGroupID is not among the columns, so no ID is
        /// sent from the objects.
        /// </summary>
        private void AddBulkSqlCe(IEnumerable<PrinterCostGroup> printerCostGroupsToAdd)
        {
            var dataTable = new DataTable();
            dataTable.Columns.Add(new DataColumn("PrimaryKeyDC", typeof(int)));
            dataTable.Columns.Add(new DataColumn("Name", typeof(string)));
            dataTable.Columns.Add(new DataColumn("IsDefault", typeof(bool)));
            dataTable.Columns.Add(new DataColumn("DefaultSimplexMonoCost", typeof(decimal)));
            dataTable.Columns.Add(new DataColumn("DefaultSimplexColorCost", typeof(decimal)));
            dataTable.Columns.Add(new DataColumn("DefaultDuplexMonoCost", typeof(decimal)));
            dataTable.Columns.Add(new DataColumn("DefaultDuplexColorCost", typeof(decimal)));
            dataTable.Columns.Add(new DataColumn("DefaultScanCost", typeof(decimal)));
            dataTable.Columns.Add(new DataColumn("DefaultSentFaxCost", typeof(decimal)));

            foreach (var printerCostGroup in printerCostGroupsToAdd)
            {
                var dr = dataTable.NewRow();
                dr["PrimaryKeyDC"] = printerCostGroup.PrimaryKeyDC;
                dr["Name"] = printerCostGroup.Name;
                dr["IsDefault"] = printerCostGroup.IsDefault;
                // The DefaultCost values are flattened into the Default* columns; a group with a
                // null DefaultCost throws here.
                dr["DefaultSimplexMonoCost"] = printerCostGroup.DefaultCost.SimplexMonoCost;
                dr["DefaultSimplexColorCost"] = printerCostGroup.DefaultCost.SimplexColorCost;
                dr["DefaultDuplexMonoCost"] = printerCostGroup.DefaultCost.DuplexMonoCost;
                dr["DefaultDuplexColorCost"] = printerCostGroup.DefaultCost.DuplexColorCost;
                dr["DefaultScanCost"] = printerCostGroup.DefaultCost.ScanCost;
                dr["DefaultSentFaxCost"] = printerCostGroup.DefaultCost.SentFaxCost;
                dataTable.Rows.Add(dr);
            }

            SqlCeBulkUtilities.AddBulk(DBContext.Database.Connection.ConnectionString, dataTable, "PrinterCostGroups");
        }

        private void AddBulkPaperSizeCosts(IEnumerable<PrinterCostGroup> printerCostGroupsWithPaperSizeCostsToAdd)
        {
            if (printerCostGroupsWithPaperSizeCostsToAdd.Any())
            {
                // The groups are read again by PrimaryKeyDC and passed with the input groups to
                // the service, which returns the paper-size costs to insert.
                var paperSizeCosts = PrinterCostGroupsRepositoryService.GetPaperSizeCostsWithGroupIDSet(
                    RetrieveManyByPrimaryKeyDC(printerCostGroupsWithPaperSizeCostsToAdd.Select(pg => pg.PrimaryKeyDC)),
                    printerCostGroupsWithPaperSizeCostsToAdd);
                PrinterCostGroupsRepositoryService.AddBulkPaperSizeCosts(DBContext, paperSizeCosts);
            }
        }

        public void UpdateBulk(IEnumerable<PrinterCostGroup> printerCostGroupsToUpdate)
        {
            // An empty input skips both the group update and the paper-size cost update.
            if (printerCostGroupsToUpdate.Any())
            {
                if (DBContext.Database.Connection is SqlCeConnection)
                    UpdateBulkSqlCe(printerCostGroupsToUpdate);
                else
                    EFBatchOperation.For(DBContext, DBContext.PrinterCostGroups)
                        .UpdateAll(printerCostGroupsToUpdate, spec => spec.ColumnsToUpdate(
                            pg => pg.Name,
                            pg => pg.PrimaryKeyDC,
                            pg => pg.IsDefault,
                            pg => pg.DefaultCost.SimplexMonoCost,
                            pg => pg.DefaultCost.SimplexColorCost,
                            pg => pg.DefaultCost.DuplexMonoCost,
                            pg => pg.DefaultCost.DuplexColorCost,
                            pg => pg.DefaultCost.ScanCost,
                            pg => pg.DefaultCost.SentFaxCost
                            ));

                //Update PaperSizeCosts
                PrinterCostGroupsRepositoryService.UpdateBulkPaperSizeCosts(DBContext, _parametersRepository, printerCostGroupsToUpdate);
            }
        }

        /// <summary>
        /// Sends one parameterized UPDATE per group, matched on PrinterCostGroupID, setting the
        /// same nine columns as the batch-extension path.
        /// </summary>
        private void UpdateBulkSqlCe(IEnumerable<PrinterCostGroup> printerCostGroupsToUpdate)
        {
            foreach (var printerCostGroup in printerCostGroupsToUpdate)
            {
                var sb = new StringBuilder();
                sb.Append("UPDATE PrinterCostGroups SET Name=@name, ");
                sb.Append("PrimaryKeyDC=@primaryKeyDC, ");
                sb.Append("IsDefault=@isDefault, ");
                sb.Append("DefaultSimplexMonoCost=@defaultSimplexMonoCost, ");
                sb.Append("DefaultSimplexColorCost=@defaultSimplexColorCost, ");
                sb.Append("DefaultDuplexMonoCost=@defaultDuplexMonoCost, ");
                sb.Append("DefaultDuplexColorCost=@defaultDuplexColorCost, ");
                sb.Append("DefaultScanCost=@defaultScanCost, ");
                sb.Append("DefaultSentFaxCost=@defaultSentFaxCost ");
                sb.Append("WHERE PrinterCostGroupID = @printerCostGroupID");

                var name = new SqlCeParameter("@name", SqlDbType.NVarChar);
                var primaryKeyDC = new SqlCeParameter("@primaryKeyDC", SqlDbType.Int);
                var isDefault = new SqlCeParameter("@isDefault", SqlDbType.Bit);
                var defaultSimplexMonoCost = new SqlCeParameter("@defaultSimplexMonoCost", SqlDbType.Decimal);
                var defaultSimplexColorCost = new SqlCeParameter("@defaultSimplexColorCost", SqlDbType.Decimal);
                var defaultDuplexMonoCost = new SqlCeParameter("@defaultDuplexMonoCost", SqlDbType.Decimal);
                var defaultDuplexColorCost = new SqlCeParameter("@defaultDuplexColorCost", SqlDbType.Decimal);
                var defaultScanCost = new SqlCeParameter("@defaultScanCost", SqlDbType.Decimal);
                var defaultSentFaxCost = new SqlCeParameter("@defaultSentFaxCost", SqlDbType.Decimal);
                var printerCostGroupID = new SqlCeParameter("@printerCostGroupID", SqlDbType.Int) { Value = printerCostGroup.PrinterCostGroupID };

                name.Value = printerCostGroup.Name;
                primaryKeyDC.Value = printerCostGroup.PrimaryKeyDC;
                isDefault.Value = printerCostGroup.IsDefault;
                defaultSimplexMonoCost.Value = printerCostGroup.DefaultCost.SimplexMonoCost;
                defaultSimplexColorCost.Value = printerCostGroup.DefaultCost.SimplexColorCost;
                defaultDuplexMonoCost.Value = printerCostGroup.DefaultCost.DuplexMonoCost;
                defaultDuplexColorCost.Value = printerCostGroup.DefaultCost.DuplexColorCost;
                defaultScanCost.Value = printerCostGroup.DefaultCost.ScanCost;
                defaultSentFaxCost.Value = printerCostGroup.DefaultCost.SentFaxCost;

                // Executes immediately against the database, without waiting for a SaveChanges on
                // the context.
                DBContext.Database.ExecuteSqlCommand(sb.ToString(),
                    printerCostGroupID,
                    name,
                    primaryKeyDC,
                    isDefault,
                    defaultSimplexMonoCost,
                    defaultSimplexColorCost,
                    defaultDuplexMonoCost,
                    defaultDuplexColorCost,
                    defaultScanCost,
                    defaultSentFaxCost
                    );
            }
        }

        public void DeleteBulk(List<PrinterCostGroup> printerCostGroupsToDelete)
        {
            // An empty list returns at once, so every batch below holds at least one group.
            if (printerCostGroupsToDelete.Any())
            {
                var inOperationBatchSize = DatabaseQuerySettingsRepositoryService.GetIn_SqlOperationBatchSize(_parametersRepository);

                var skipIndex = 0;
                do
                {
                    var printerCostGroupsBatchToDelete = printerCostGroupsToDelete.Skip(skipIndex).Take(inOperationBatchSize).ToList();

                    var sqlCommand = new StringBuilder();
                    sqlCommand.Append("DELETE FROM PrinterCostGroups WHERE PrinterCostGroupID IN (");

                    var detachPrintersSqlCommand = new StringBuilder();
                    detachPrintersSqlCommand.Append("UPDATE Printers SET PrinterCostGroupID = NULL WHERE PrinterCostGroupID IN (");

                    // IDs are integers written straight into both IN lists, each followed by a
                    // comma.
                    foreach (var printerCostGroup in printerCostGroupsBatchToDelete)
                    {
                        detachPrintersSqlCommand.Append(printerCostGroup.PrinterCostGroupID + ",");
                        sqlCommand.Append(printerCostGroup.PrinterCostGroupID + ",");
                    }

                    // Drops the trailing comma before closing the list: IDs 4 and 7 give "IN
                    // (4,7," and then "IN (4,7)".
                    detachPrintersSqlCommand.Remove(detachPrintersSqlCommand.Length - 1, 1);
                    detachPrintersSqlCommand.Append(")");

                    sqlCommand.Remove(sqlCommand.Length - 1, 1);
                    sqlCommand.Append(")");

                    // Runs before the DELETE, so no Printers row is left pointing at a group that
                    // has been removed.
                    DBContext.Database.ExecuteSqlCommand(detachPrintersSqlCommand.ToString());
                    DBContext.Database.ExecuteSqlCommand(sqlCommand.ToString());

                    skipIndex += printerCostGroupsBatchToDelete.Count;

                } while (skipIndex < printerCostGroupsToDelete.Count);
            }
        }

        /// <summary>
        /// Returns null if no group is marked default. If several are, which one comes back is not
        /// ordered. PaperSizeCosts are not loaded here.
        /// </summary>
        public PrinterCostGroup RetrieveDefault()
        {
            return DBContext.PrinterCostGroups.FirstOrDefault(pg => pg.IsDefault);
        }

        public void DeleteAll()
        {
            // Unlike DeleteBulk, this does not clear PrinterCostGroupID on Printers first.
            DBContext.Database.ExecuteSqlCommand("DELETE FROM PrinterCostGroups");
        }

        public PrinterCostGroup RetrieveByPrimaryKeyDC(int primaryKeyDCToRetrieve)
        {
            // Returns null when no group has that PrimaryKeyDC; a match comes with its
            // PaperSizeCosts.
            return DBContext.PrinterCostGroups.Include(pg => pg.PaperSizeCosts).FirstOrDefault(pg => pg.PrimaryKeyDC == primaryKeyDCToRetrieve);
        }
    }
}
