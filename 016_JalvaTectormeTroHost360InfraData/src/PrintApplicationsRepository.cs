/*
 * Persists PrintApplication rows and their identification criteria through whichever
 * Host360Context the ambient locator currently supplies. Adds and updates take one of two paths:
 * SQL Server Compact connections use a DataTable bulk copy or one UPDATE per row, and other
 * connections use EFBatchOperation. Criteria are always written after their parent rows, and added
 * criteria are linked through rows re-read by PrimaryKeyDC. Deletes run as raw SQL, in batches
 * sized by the parameters repository.
 */
using ndd.EntityFramework.Extensions;
using JalvaTec.tormeTro.Host._360.Domain.JobsModule;
using JalvaTec.tormeTro.Host._360.Domain.ParametersModule;
using JalvaTec.tormeTro.Host._360.Infra.Data.EF.Common;
using JalvaTec.tormeTro.Host._360.Infra.Data.EF.RepositoryServices;
using JalvaTec.tormeTro.Host.Infra.EFManager;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Text;
using System.Data.SqlServerCe;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF
{
    public class PrintApplicationsRepository : IPrintApplicationsRepository
    {
        private readonly IAmbientDbContextLocator _ambientDbContextLocator;
        /// <summary>
        /// Resolved again on each access, so the repository keeps no context of its own and works
        /// only inside an ambient context scope.
        /// </summary>
        private Host360Context DBContext
        {
            get { return _ambientDbContextLocator.Get<Host360Context>(); }
        }

        private readonly IParametersRepository _parametersRepository;

        public PrintApplicationsRepository(IAmbientDbContextLocator ambientDbContextLocator, IParametersRepository parametersRepository)
        {
            _ambientDbContextLocator = ambientDbContextLocator;
            _parametersRepository = parametersRepository;
        }

        public IEnumerable<PrintApplication> RetrieveAll()
        {
            // The query runs only when the caller enumerates it, so that must happen while the
            // ambient context is still alive; Include loads each application's criteria with it.
            return DBContext.PrintApplications.Include(p => p.IdentificationCriterias);
        }

        private List<PrintApplication> RetrieveManyByPrimaryKeyDC(IEnumerable<int> primaryKeyDcListToRetrieve)
        {
            // The Contains call becomes an SQL IN list, and ToList runs the query at once.
            return DBContext.PrintApplications.Where(p => primaryKeyDcListToRetrieve.Contains(p.PrimaryKeyDC)).ToList();
        }

        public void AddBulk(List<PrintApplication> printApplicationsToAdd)
        {
            if (printApplicationsToAdd.Any())
            {
                // SQL Server Compact connections take a separate path; every other connection goes
                // through EFBatchOperation.
                if (DBContext.Database.Connection is SqlCeConnection)
                {
                    AddBulkSqlCe(printApplicationsToAdd);
                }
                else
                {
                    EFBatchOperation.For(DBContext, DBContext.PrintApplications).InsertAll(printApplicationsToAdd);
                }
                // This runs after the parent insert because the criteria step finds the new rows
                // in the database by PrimaryKeyDC.
                AddBulkIdentificationCriterias(printApplicationsToAdd);
            }
        }

        private void AddBulkSqlCe(List<PrintApplication> printApplicationsToAdd)
        {
            // Only PrimaryKeyDC and Name are filled, so PrintApplicationID is not supplied from
            // the entities.
            var dt = new DataTable();
            dt.Columns.Add(new DataColumn("PrimaryKeyDC", typeof(int)));
            dt.Columns.Add(new DataColumn("Name", typeof(string)));

            foreach (var printDest in printApplicationsToAdd)
            {
                var dr = dt.NewRow();
                dr["PrimaryKeyDC"] = printDest.PrimaryKeyDC;
                dr["Name"] = printDest.Name;
                dt.Rows.Add(dr);
            }

            SqlCeBulkUtilities.AddBulk(DBContext.Database.Connection.ConnectionString, dt, "PrintApplications");
        }

        private void AddBulkIdentificationCriterias(IEnumerable<PrintApplication> printApplicationsWithIdentificationCriteriasToAdd)
        {
            if (printApplicationsWithIdentificationCriteriasToAdd.Any())
            {
                // The just-stored rows are read back by PrimaryKeyDC and passed together with the
                // input list to the service.
                var identificationCriteriasToAdd = PrintApplicationsRepositoryService.GetIdentificationCriteriasWithPrintApplicationIDsSet(RetrieveManyByPrimaryKeyDC(printApplicationsWithIdentificationCriteriasToAdd.Select(pg => pg.PrimaryKeyDC)), printApplicationsWithIdentificationCriteriasToAdd);
                PrintApplicationsRepositoryService.AddBulkIdentificationCriterias(DBContext, identificationCriteriasToAdd);
            }
        }

        public void UpdateBulk(List<PrintApplication> printApplicationsToUpdate)
        {
            if (printApplicationsToUpdate.Any())
            {
                if (DBContext.Database.Connection is SqlCeConnection)
                {
                    UpdateBulkSqlCe(printApplicationsToUpdate);
                }
                else
                {
                    // Only Name and PrimaryKeyDC are written; other columns keep their stored
                    // values.
                    EFBatchOperation.For(DBContext, DBContext.PrintApplications).
                        UpdateAll(printApplicationsToUpdate, spec => spec.ColumnsToUpdate(entity => entity.Name, entity => entity.PrimaryKeyDC));
                }
                // Criteria are updated on both connection paths, after the parent rows.
                PrintApplicationsRepositoryService.UpdateIdentificationCriterias(DBContext, _parametersRepository, printApplicationsToUpdate);
            }
        }

        private void UpdateBulkSqlCe(List<PrintApplication> printApplicationsToUpdate)
        {
            // Each item gets its own parameterized UPDATE, matched on PrintApplicationID, so n
            // items cost n round trips.
            foreach (PrintApplication printApplicationToUpdate in printApplicationsToUpdate)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("UPDATE PrintApplications SET ");
                sb.Append("Name=@name, ");
                sb.Append("PrimaryKeyDC=@primaryKeyDC ");
                sb.Append("WHERE PrintApplicationID = @printApplicationID");

                SqlCeParameter printApplicationIDParam = new SqlCeParameter("@printApplicationID", SqlDbType.Int);
                printApplicationIDParam.Value = printApplicationToUpdate.PrintApplicationID;
                SqlCeParameter nameParam = new SqlCeParameter("@name", SqlDbType.NVarChar);
                nameParam.Value = printApplicationToUpdate.Name;
                SqlCeParameter printDestinationIDParam = new SqlCeParameter("@primaryKeyDC", SqlDbType.Int);
                printDestinationIDParam.Value = printApplicationToUpdate.PrimaryKeyDC;

                DBContext.Database.ExecuteSqlCommand(sb.ToString(), printApplicationIDParam, nameParam, printDestinationIDParam);
            }
        }

        public void DeleteBulk(List<PrintApplication> printApplicationsToDelete)
        {
            if (printApplicationsToDelete.Any())
            {
                // The batch size caps how many IDs go into one IN list.
                int batchSize = DatabaseQuerySettingsRepositoryService.GetIn_SqlOperationBatchSize(_parametersRepository);
                int skip = 0;
                do
                {
                    List<PrintApplication> printApplicationListBatch = printApplicationsToDelete.Skip(skip).Take(batchSize).ToList();
                    StringBuilder sb = new StringBuilder();
                    sb.Append("DELETE FROM PrintApplications WHERE PrintApplicationID IN (");
                    foreach (PrintApplication printApplicationToDelete in printApplicationListBatch)
                    {
                        sb.Append(printApplicationToDelete.PrintApplicationID.ToString() + ",");
                    }
                    // Drops the trailing comma, so IDs 4 and 7 give "IN (4,7,)" trimmed to "IN
                    // (4,7)".
                    sb.Remove(sb.Length - 1, 1);
                    sb.Append(")");
                    DBContext.Database.ExecuteSqlCommand(sb.ToString());
                    // Advances by the rows actually taken, so 250 items with a batch size of 100
                    // run three deletes of 100, 100 and 50.
                    skip = skip + printApplicationListBatch.Count;
                } while (skip < printApplicationsToDelete.Count);
            }
        }

        public void DeleteAll()
        {
            // Removes every row in one statement, with no batching and no separate handling of
            // criteria.
            DBContext.Database.ExecuteSqlCommand("DELETE FROM PrintApplications");
        }
    }
}
