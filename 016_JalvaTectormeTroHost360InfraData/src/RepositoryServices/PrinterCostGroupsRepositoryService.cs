/*
 * Reads and writes the paper-size costs of printer cost groups in bulk. It uses the EF batch
 * extension, or, on a SQL Server Compact connection, a DataTable bulk load and per-row SQL.
 * UpdateBulkPaperSizeCosts drives the sync: it loads the stored costs for the given groups through
 * RetrieveManyPaperSizeCostsByGroupID. It then sorts the incoming costs into add, update and
 * delete lists by PaperSizeTypeID, and runs the inserts, updates and deletes in that order. The
 * size of each IN-list batch comes from the parameters repository.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;
using ndd.EntityFramework.Extensions;
using JalvaTec.tormeTro.Host._360.Infra.Data.EF.Common;
using JalvaTec.tormeTro.Host._360.Domain.ParametersModule;
using JalvaTec.tormeTro.Host._360.Domain.PrintersModule.PrinterCostGroupsModule;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.RepositoryServices
{
   public class PrinterCostGroupsRepositoryService
   {
      /// <summary>
      /// Flattens the costs of every group in the second collection into new PaperSizeCost objects.
      /// Each copy points at the group in printerCostGroupsWithIDs whose PrimaryKeyDC matches its
      /// source group's, or at null if none matches. For example, a source group with key K and two
      /// costs yields two copies, both linked to the ID-bearing group with key K.
      /// </summary>
      public static List<PaperSizeCost> GetPaperSizeCostsWithGroupIDSet(IEnumerable<PrinterCostGroup> printerCostGroupsWithIDs, IEnumerable<PrinterCostGroup> printerCostGroupsWithPaperSizeCosts)
      {
         return printerCostGroupsWithPaperSizeCosts
            .SelectMany(
               groupWithPaperSizeCost => groupWithPaperSizeCost.PaperSizeCosts,
               (groupWithPaperSizeCost, paperSizeCost) => new PaperSizeCost {
                  PaperSizeCostID = paperSizeCost.PaperSizeCostID,
                  PaperSizeTypeID = paperSizeCost.PaperSizeTypeID,
                  PrinterCostGroup = printerCostGroupsWithIDs.FirstOrDefault(pg => pg.PrimaryKeyDC == groupWithPaperSizeCost.PrimaryKeyDC),
                  Cost = paperSizeCost.Cost
               }
            ).ToList();
      }

      /// <summary>
      /// Loads the stored costs, with their groups included, in slices of the configured batch
      /// size, so each Contains query holds at most that many IDs. With 250 IDs and a batch size of
      /// 100, three queries cover positions 0–99, 100–199 and 200–249.
      /// </summary>
      public static IEnumerable<PaperSizeCost> RetrieveManyPaperSizeCostsByGroupID(Host360Context dbContext, IParametersRepository parametersRepository, IEnumerable<int> groupIDsToRetrieve)
      {
         int batchSize = DatabaseQuerySettingsRepositoryService.GetIn_SqlOperationBatchSize(parametersRepository);
         List<PaperSizeCost> paperSizeCostsRetrieved = new List<PaperSizeCost>();
         int currentRetrievedGroupsCount = 0;
         // The do-while runs one query even when no IDs are given. That query gets an empty list
         // and returns nothing, and the loop ends because 0 is not less than 0.
         do
         {
            List<int> batchToRetrieve = groupIDsToRetrieve.Skip(currentRetrievedGroupsCount).Take(batchSize).ToList();
            List<PaperSizeCost> currentRetrievedPaperSizeCostsEnum = dbContext.PaperSizeCosts.Include(ps => ps.PrinterCostGroup).Where(ps => batchToRetrieve.Contains(ps.PrinterCostGroupID)).ToList();

            // The count grows by the size of the slice actually taken, so the last, shorter slice
            // ends the loop.
            currentRetrievedGroupsCount = currentRetrievedGroupsCount + batchToRetrieve.Count;
            paperSizeCostsRetrieved.AddRange(currentRetrievedPaperSizeCostsEnum);
         }
         while (currentRetrievedGroupsCount < groupIDsToRetrieve.Count());

         return paperSizeCostsRetrieved;
      }

      /// <summary>
      /// Chooses the insert path by connection type: SQL Server Compact uses the DataTable bulk
      /// load, and every other connection uses the EF batch insert.
      /// </summary>
      public static void AddBulkPaperSizeCosts(Host360Context dbContext, List<PaperSizeCost> paperSizeCostsToAdd)
      {
         if (dbContext.Database.Connection is SqlCeConnection)
            AddBulkSqlCe(dbContext, paperSizeCostsToAdd);
         else
            EFBatchOperation.For(dbContext, dbContext.PaperSizeCosts).InsertAll(paperSizeCostsToAdd);
      }

      /// <summary>
      /// Builds an in-memory table whose columns mirror PaperSizeCosts, with the four Cost parts
      /// flattened into their own columns. PaperSizeCostID is not among the columns.
      /// </summary>
      private static void AddBulkSqlCe(Host360Context dbContext, List<PaperSizeCost> paperSizeCostsToAdd)
      {
         DataTable paperSizeCostsTable = new DataTable();
         paperSizeCostsTable.Columns.Add(new DataColumn("PaperSizeTypeID", typeof(int)));
         paperSizeCostsTable.Columns.Add(new DataColumn("SimplexMonoCost", typeof(decimal)));
         paperSizeCostsTable.Columns.Add(new DataColumn("SimplexColorCost", typeof(decimal)));
         paperSizeCostsTable.Columns.Add(new DataColumn("DuplexMonoCost", typeof(decimal)));
         paperSizeCostsTable.Columns.Add(new DataColumn("DuplexColorCost", typeof(decimal)));
         paperSizeCostsTable.Columns.Add(new DataColumn("PrinterCostGroupID", typeof(int)));

         foreach (PaperSizeCost paperSizeCost in paperSizeCostsToAdd)
         {
            var row = paperSizeCostsTable.NewRow();
            row["PaperSizeTypeID"] = paperSizeCost.PaperSizeTypeID;
            row["SimplexMonoCost"] = paperSizeCost.Cost.SimplexMonoCost;
            row["SimplexColorCost"] = paperSizeCost.Cost.SimplexColorCost;
            row["DuplexMonoCost"] = paperSizeCost.Cost.DuplexMonoCost;
            row["DuplexColorCost"] = paperSizeCost.Cost.DuplexColorCost;
            row["PrinterCostGroupID"] = paperSizeCost.PrinterCostGroupID;
            paperSizeCostsTable.Rows.Add(row);
         }

         // All rows go in one call, which is given the context's connection string, not its
         // connection object.
         SqlCeBulkUtilities.AddBulk(dbContext.Database.Connection.ConnectionString, paperSizeCostsTable, "PaperSizeCosts");
      }

      /// <summary>
      /// Brings the stored costs in line with the incoming groups, matching them by group ID and
      /// PaperSizeTypeID. Example: a group has types A and B stored and arrives with a changed B
      /// and a new C. A is deleted, the stored B entity is overwritten and updated, and C is
      /// inserted. An unchanged B would be left alone.
      /// </summary>
      public static void UpdateBulkPaperSizeCosts(Host360Context dbContext, IParametersRepository parametersRepository, IEnumerable<PrinterCostGroup> printerCostGroupsWithPaperSizeCostsToUpdate)
      {
         List<PaperSizeCost> paperSizeCostsToAdd = new List<PaperSizeCost>();
         List<PaperSizeCost> paperSizeCostsToUpdate = new List<PaperSizeCost>();
         List<PaperSizeCost> paperSizeCostsToDelete = new List<PaperSizeCost>();

         // One batched read covers all the groups up front, and the loop below filters it in
         // memory for each group.
         var paperSizeCostsRetrieved = RetrieveManyPaperSizeCostsByGroupID(dbContext, parametersRepository, printerCostGroupsWithPaperSizeCostsToUpdate.Select(pg => pg.PrinterCostGroupID));

         foreach (var groupWithPaperSizeCostsToUpdate in printerCostGroupsWithPaperSizeCostsToUpdate)
         {
            var paperSizeCostsOnDB = paperSizeCostsRetrieved.Where(paperSizeCostOnDB => paperSizeCostOnDB.PrinterCostGroupID == groupWithPaperSizeCostsToUpdate.PrinterCostGroupID);
            // Stored costs whose paper size type is absent from this group's incoming list are
            // queued for deletion.
            var paperSizeCostsToDeleteFromGroup = paperSizeCostsOnDB.Where(paperSizeCostOnDB => !groupWithPaperSizeCostsToUpdate.PaperSizeCosts.Exists(ps => ps.PaperSizeTypeID == paperSizeCostOnDB.PaperSizeTypeID));
            paperSizeCostsToDelete.AddRange(paperSizeCostsToDeleteFromGroup);

            foreach (var newPaperSizeCost in groupWithPaperSizeCostsToUpdate.PaperSizeCosts)
            {
               // Each incoming cost is linked to its group before it is queued, so an insert
               // carries this group.
               newPaperSizeCost.PrinterCostGroup = groupWithPaperSizeCostsToUpdate;

               PaperSizeCost paperSizeCostOnDB = paperSizeCostsOnDB.Where(ps => ps.PaperSizeTypeID == newPaperSizeCost.PaperSizeTypeID).FirstOrDefault();
               if (paperSizeCostOnDB == null)
                  paperSizeCostsToAdd.Add(newPaperSizeCost);
               else if (!newPaperSizeCost.IsEqual(paperSizeCostOnDB))
               {
                  // The incoming values are copied onto the loaded entity, which keeps its stored
                  // PaperSizeCostID, so the update targets the existing row. Costs that IsEqual
                  // reports as equal never reach this point.
                  newPaperSizeCost.CopyTo(paperSizeCostOnDB);
                  paperSizeCostsToUpdate.Add(paperSizeCostOnDB);
               }
            }
         }

         // Inserts run first, then updates, then deletes, and all three lists come from the same
         // snapshot read above.
         AddBulkPaperSizeCosts(dbContext, paperSizeCostsToAdd);
         UpdateBulkPaperSizeCosts(dbContext, paperSizeCostsToUpdate);
         DeleteBulkPaperSizeCosts(dbContext, parametersRepository, paperSizeCostsToDelete);
      }

      /// <summary>
      /// Does nothing for an empty list. Otherwise it chooses the path by connection type and
      /// writes each entity's type, group and four cost columns.
      /// </summary>
      private static void UpdateBulkPaperSizeCosts(Host360Context dbContext, List<PaperSizeCost> paperSizeCostsToUpdate)
      {
         if (paperSizeCostsToUpdate.Any())
         {
            if (dbContext.Database.Connection is SqlCeConnection)
               UpdateBulkSqlCe(dbContext, paperSizeCostsToUpdate);
            else
               EFBatchOperation.For(dbContext, dbContext.PaperSizeCosts).UpdateAll(paperSizeCostsToUpdate,
                  spec => spec
                     .ColumnsToUpdate(ps => ps.PaperSizeTypeID, ps => ps.PrinterCostGroupID, ps => ps.Cost.SimplexMonoCost, ps => ps.Cost.SimplexColorCost, ps => ps.Cost.DuplexMonoCost, ps => ps.Cost.DuplexColorCost));
         }
      }

      /// <summary>
      /// Sends one parameterized UPDATE per entity, keyed by PaperSizeCostID, so n changed costs
      /// cost n round trips.
      /// </summary>
      private static void UpdateBulkSqlCe(Host360Context dbContext, List<PaperSizeCost> paperSizeCostsToUpdate)
      {
         foreach (var paperSizeCostToUpdate in paperSizeCostsToUpdate)
         {
            var query = new StringBuilder();
            query.Append("UPDATE PaperSizeCosts SET PaperSizeTypeID=@paperSizeTypeID, ");
            query.Append("SimplexMonoCost=@simplexMonoCost, ");
            query.Append("SimplexColorCost=@simplexColorCost, ");
            query.Append("DuplexMonoCost=@duplexMonoCost, ");
            query.Append("DuplexColorCost=@duplexColorCost, ");
            query.Append("PrinterCostGroupID=@printerCostGroupID ");
            query.Append("WHERE PaperSizeCostID = @paperSizeCostID");

            var paperSizeTypeIDParam = new SqlCeParameter("@paperSizeTypeID", SqlDbType.Int);
            var simplexMonoCostParam = new SqlCeParameter("@simplexMonoCost", SqlDbType.Decimal);
            var simplexColorCostParam = new SqlCeParameter("@simplexColorCost", SqlDbType.Decimal);
            var duplexMonoCostParam = new SqlCeParameter("@duplexMonoCost", SqlDbType.Decimal);
            var duplexColorCostParam = new SqlCeParameter("@duplexColorCost", SqlDbType.Decimal);
            var printerCostGroupIDParam = new SqlCeParameter("@printerCostGroupID", SqlDbType.Int);
            var paperSizeCostIDParam = new SqlCeParameter("@paperSizeCostID", SqlDbType.Int);

            paperSizeTypeIDParam.Value = paperSizeCostToUpdate.PaperSizeTypeID;
            simplexMonoCostParam.Value = paperSizeCostToUpdate.Cost.SimplexMonoCost;
            simplexColorCostParam.Value = paperSizeCostToUpdate.Cost.SimplexColorCost;
            duplexMonoCostParam.Value = paperSizeCostToUpdate.Cost.DuplexMonoCost;
            duplexColorCostParam.Value = paperSizeCostToUpdate.Cost.DuplexColorCost;
            printerCostGroupIDParam.Value = paperSizeCostToUpdate.PrinterCostGroupID;
            paperSizeCostIDParam.Value = paperSizeCostToUpdate.PaperSizeCostID;

            dbContext.Database.ExecuteSqlCommand(query.ToString(), paperSizeTypeIDParam, simplexMonoCostParam, simplexColorCostParam, duplexMonoCostParam,
               duplexColorCostParam, printerCostGroupIDParam, paperSizeCostIDParam);
         }
      }

      /// <summary>
      /// Deletes by PaperSizeCostID in slices of the configured batch size, with one IN-list
      /// statement per slice.
      /// </summary>
      private static void DeleteBulkPaperSizeCosts(Host360Context dbContext, IParametersRepository parametersRepository, List<PaperSizeCost> paperSizeCostsToDelete)
      {
         // This guard keeps the do-while from building an empty IN list, so every slice it builds
         // holds at least one ID.
         if (paperSizeCostsToDelete.Any())
         {
            int batchSize = DatabaseQuerySettingsRepositoryService.GetIn_SqlOperationBatchSize(parametersRepository);
            int currentDeletedPaperSizeCostsCount = 0;
            do
            {
               List<PaperSizeCost> batchToDelete = paperSizeCostsToDelete.Skip(currentDeletedPaperSizeCostsCount).Take(batchSize).ToList();

               StringBuilder query = new StringBuilder();
               query.Append("DELETE FROM PaperSizeCosts WHERE PaperSizeCostID IN (");
               foreach (var paperSizeCostToDelete in batchToDelete)
               {
                  query.Append(paperSizeCostToDelete.PaperSizeCostID.ToString() + ",");
               }
               // Drops the trailing comma left by the loop. IDs 4 and 7 give DELETE FROM
               // PaperSizeCosts WHERE PaperSizeCostID IN (4,7).
               query.Remove(query.Length - 1, 1);
               query.Append(")");

               dbContext.Database.ExecuteSqlCommand(query.ToString());

               // Growing the count by the slice size ends the loop after the last slice, which may
               // be shorter.
               currentDeletedPaperSizeCostsCount += batchToDelete.Count;
            }
            while (currentDeletedPaperSizeCostsCount < paperSizeCostsToDelete.Count);
         }
      }
   }
}
