/*
 * Reads, deletes and bulk-inserts the identification criteria of print applications, using SQL
 * Server Compact bulk copy or an EF batch insert depending on the connection type.
 * UpdateIdentificationCriterias replaces the stored criteria of the given applications. It loads
 * the existing rows by PrintApplicationID in batches, deletes them by ID in batched IN statements,
 * and then inserts the criteria the applications now carry.
 * GetIdentificationCriteriasWithPrintApplicationIDsSet builds new criteria that point at
 * applications matched by PrimaryKeyDC.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using ndd.EntityFramework.Extensions;
using System.Data.SqlServerCe;
using JalvaTec.tormeTro.Host._360.Domain.ParametersModule;
using JalvaTec.tormeTro.Host._360.Domain.JobsModule;
using JalvaTec.tormeTro.Host._360.Infra.Data.EF.Common;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.RepositoryServices
{
    public class PrintApplicationsRepositoryService
    {
        /// <summary>
        /// Loads criteria in chunks of the configured batch size, so 250 IDs with a batch size of
        /// 100 run three queries for 100, 100 and 50 IDs. There is no empty check, so an empty
        /// input still runs one query with an empty batch and then stops because 0 &lt; 0 is false.
        /// </summary>
        public static List<PrintApplicationIdentificationCriteria> RetrieveManyIdentificationCriteriasByPrintApplicationID(Host360Context dbContext, IParametersRepository parametersRepository, IEnumerable<int> printApplicationIDsToRetrieve)
        {
            var batchSize = DatabaseQuerySettingsRepositoryService.GetIn_SqlOperationBatchSize(parametersRepository);

            var listOfIdentificationCriteria = new List<PrintApplicationIdentificationCriteria>();

            int startIndex = 0;
            do
            {
                // Each Skip and the Count in the loop test enumerate the source again, so a lazy
                // sequence such as a Select is re-run on every pass.
                var batchToRetrieve = printApplicationIDsToRetrieve.Skip(startIndex).Take(batchSize).ToList();

                var identificationCriteriaList =
                    dbContext
                    .PrintApplicationIdentificationCriterias
                    .Where(p => batchToRetrieve.Contains(p.PrintApplicationID))
                    .ToList();

                startIndex = startIndex + batchToRetrieve.Count;

                listOfIdentificationCriteria.AddRange(identificationCriteriaList);
            }
            while (startIndex < printApplicationIDsToRetrieve.Count());

            return listOfIdentificationCriteria;
        }

        /// <summary>
        /// For every criterion held by an application in the second list, finds the application in
        /// the first list with the same PrimaryKeyDC. It then builds a new criterion that copies
        /// Text, Type and RemoveTextFromJobTitle and takes that application's PrintApplicationID,
        /// so two criteria matched to an application with ID 7 become two rows with ID 7. Every
        /// application needs a match, because a null from FirstOrDefault throws when its
        /// PrintApplicationID is read.
        /// </summary>
        public static List<PrintApplicationIdentificationCriteria> GetIdentificationCriteriasWithPrintApplicationIDsSet(
            IEnumerable<PrintApplication> printApplicationsWithIDs,
            IEnumerable<PrintApplication> printApplicationsWithIdentificationCriterias)
        {
            return
                printApplicationsWithIdentificationCriterias
                .SelectMany(printApplicationWithIdentificationCriteria => printApplicationWithIdentificationCriteria.IdentificationCriterias, (printApplicationWithIdentificationCriteria, identificationCriterias) => new { printApplicationWithIdentificationCriteria, identificationCriterias })
                .Select(a => new { a.identificationCriterias, printApplicationWithID = printApplicationsWithIDs.FirstOrDefault(p => p.PrimaryKeyDC == a.printApplicationWithIdentificationCriteria.PrimaryKeyDC) })
                .Select(a =>
                    new PrintApplicationIdentificationCriteria
                    {
                        RemoveTextFromJobTitle = a.identificationCriterias.RemoveTextFromJobTitle,
                        Text = a.identificationCriterias.Text,
                        Type = a.identificationCriterias.Type,
                        PrintApplication = a.printApplicationWithID,
                        PrintApplicationID = a.printApplicationWithID.PrintApplicationID
                    })
                    .ToList();
        }

        /// <summary>
        /// Inserts the criteria as given, so each must already carry its PrintApplicationID, which
        /// the SqlCe path copies straight into its row.
        /// </summary>
        public static void AddBulkIdentificationCriterias(Host360Context dbContext, List<PrintApplicationIdentificationCriteria> printApplicationIdentificationCriteriasToAdd)
        {
            if (dbContext.Database.Connection is SqlCeConnection)
            {
                AddBulkIdentificationCriteriasSqlCe(dbContext, printApplicationIdentificationCriteriasToAdd);
            }
            else
            {
                EFBatchOperation.For(dbContext, dbContext.PrintApplicationIdentificationCriterias).InsertAll(printApplicationIdentificationCriteriasToAdd);
            }
        }

        private static void AddBulkIdentificationCriteriasSqlCe(Host360Context dbContext, List<PrintApplicationIdentificationCriteria> printApplicationIdentificationCriteriasToAdd)
        {
            // The table holds only the four written fields and leaves out the criterion's own ID
            // column.
            var dataTable = new DataTable();
            dataTable.Columns.Add(new DataColumn("PrintApplicationID", typeof(int)));
            dataTable.Columns.Add(new DataColumn("Type", typeof(int)));
            dataTable.Columns.Add(new DataColumn("RemoveTextFromJobTitle", typeof(bool)));
            dataTable.Columns.Add(new DataColumn("Text", typeof(string)));

            foreach (var identificationCriteria in printApplicationIdentificationCriteriasToAdd)
            {
                DataRow drToInsert = dataTable.NewRow();
                drToInsert["PrintApplicationID"] = identificationCriteria.PrintApplicationID;
                drToInsert["Type"] = identificationCriteria.Type;
                drToInsert["RemoveTextFromJobTitle"] = identificationCriteria.RemoveTextFromJobTitle;
                drToInsert["Text"] = identificationCriteria.Text;
                dataTable.Rows.Add(drToInsert);
            }

            SqlCeBulkUtilities.AddBulk(dbContext.Database.Connection.ConnectionString, dataTable, "PrintApplicationIdentificationCriterias");
        }

        /// <summary>
        /// The new criteria are collected before the delete runs, and the delete happens before the
        /// insert, so the criteria passed in end up as the only stored ones for these applications.
        /// </summary>
        public static void UpdateIdentificationCriterias(Host360Context dbContext, IParametersRepository parametersRepository, List<PrintApplication> printApplicationsToUpdate)
        {
            var identificationCriteriasToDelete = RetrieveManyIdentificationCriteriasByPrintApplicationID(dbContext, parametersRepository, printApplicationsToUpdate.Select(p => p.PrintApplicationID));
            var newIdentificationCriterias = printApplicationsToUpdate.SelectMany(p => p.IdentificationCriterias).ToList();
            var localIdentificationCriterias = identificationCriteriasToDelete.ToList();

            DeleteBulkIdentificationCriterias(dbContext, parametersRepository, localIdentificationCriterias);
            AddBulkIdentificationCriterias(dbContext, newIdentificationCriterias);
        }

        /// <summary>
        /// Batches the delete like the other loops, and the Any check keeps the first batch
        /// non-empty.
        /// </summary>
        private static void DeleteBulkIdentificationCriterias(Host360Context dbContext, IParametersRepository parametersRepository, List<PrintApplicationIdentificationCriteria> identificationCriteriasToDelete)
        {
            if (identificationCriteriasToDelete.Any())
            {
                var batchSize = DatabaseQuerySettingsRepositoryService.GetIn_SqlOperationBatchSize(parametersRepository);

                int startIndex = 0;
                do
                {
                    var batchToDelete = identificationCriteriasToDelete.Skip(startIndex).Take(batchSize).ToList();

                    var sqlToDeleteBatch = new StringBuilder();
                    sqlToDeleteBatch.Append(@"DELETE FROM PrintApplicationIdentificationCriterias WHERE PrintApplicationIdentificationCriteriaID IN (");
                    // Each ID is written with a trailing comma, and the last comma is then
                    // removed, so IDs 3 and 4 give "IN (3,4," and then "IN (3,4)". A non-empty
                    // batch makes Remove drop a comma and not the opening parenthesis.
                    foreach (var identificationCriteriaToDelete in batchToDelete)
                    {
                        sqlToDeleteBatch.Append(identificationCriteriaToDelete.PrintApplicationIdentificationCriteriaID.ToString() + ",");
                    }
                    sqlToDeleteBatch.Remove(sqlToDeleteBatch.Length - 1, 1);
                    sqlToDeleteBatch.Append(")");

                    dbContext.Database.ExecuteSqlCommand(sqlToDeleteBatch.ToString());

                    startIndex = startIndex + batchToDelete.Count;
                }
                while (startIndex < identificationCriteriasToDelete.Count);
            }
        }
    }
}
