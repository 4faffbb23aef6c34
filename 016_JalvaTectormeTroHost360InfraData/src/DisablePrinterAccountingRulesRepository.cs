/*
 * Persists disable-printer-accounting rules through whichever Host360Context is ambient when a
 * method is called. Adds and updates pick a path on each call from the connection type: SQL Server
 * Compact gets a DataTable bulk insert or one parameterized UPDATE per rule, and any other
 * connection uses EFBatchOperation. Deletes are raw IN-list statements split into chunks. The
 * chunk size comes from the stored IN_SqlOperationBatchSize parameter, so this repository relies
 * on ParametersRepository to supply that value.
 */
namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF
{
  using Infra.Data.EF.Common;
  using ndd.EntityFramework.Extensions;
  using tormeTro.Host.Infra.EFManager;
  using JalvaTec.tormeTro.Host._360.Domain.ParametersModule;
  using JalvaTec.tormeTro.Host._360.Domain.PrintersModule.DisablePrinterAccountingRulesModule;
  using JalvaTec.tormeTro.Host._360.Infra.Data.EF;
  using JalvaTec.tormeTro.Host._360.Infra.Data.EF.RepositoryServices;
  using System;
  using System.Collections.Generic;
  using System.Data;
  using System.Linq;
  using System.Text;

  public class DisablePrinterAccountingRulesRepository : IDisablePrinterAccountingRulesRepository
  {
    private readonly IAmbientDbContextLocator _ambientDbContextLocator;
    private readonly IParametersRepository _parametersRepository;

    /// <summary>
    /// The locator is asked on every access instead of caching a context, so each operation runs
    /// against the context that is ambient at that moment.
    /// </summary>
    private Host360Context DBContext
    {
      get
      {
        return _ambientDbContextLocator.Get<Host360Context>();
      }
    }

    public DisablePrinterAccountingRulesRepository(
      IAmbientDbContextLocator ambientDbContextLocator,
      IParametersRepository parametersRepository)
    {
      _ambientDbContextLocator = ambientDbContextLocator;
      _parametersRepository = parametersRepository;
    }

    public void AddBulk(List<DisablePrinterAccountingRule> disablePrinterAccountingRulesToAdd)
    {
      // An empty list does nothing, so no connection check or batch call happens.
      if (disablePrinterAccountingRulesToAdd.Any())
      {
        if (DBContext.Database.Connection is System.Data.SqlServerCe.SqlCeConnection)
        {
          this.AddBulkSqlCe(disablePrinterAccountingRulesToAdd);
        }
        else
        {
          EFBatchOperation.For(DBContext, DBContext.DisablePrinterAccountingRules).InsertAll(disablePrinterAccountingRulesToAdd);
        }
      }
    }

    public void UpdateBulk(List<DisablePrinterAccountingRule> disablePrinterAccountingRulesToUpdate)
    {
      if (disablePrinterAccountingRulesToUpdate.Any())
      {
        if (DBContext.Database.Connection is System.Data.SqlServerCe.SqlCeConnection)
        {
          this.UpdateBulkSqlCe(disablePrinterAccountingRulesToUpdate);
        }
        else
        {
          // Only Pattern, PrimaryKeyDC and Type are written, so other columns of the matched rows
          // keep their stored values.
          EFBatchOperation.For(DBContext, DBContext.DisablePrinterAccountingRules).UpdateAll(
            disablePrinterAccountingRulesToUpdate,
            spec => spec.ColumnsToUpdate(
            p => p.Pattern,
            p => p.PrimaryKeyDC,
            p => p.Type));
        }
      }
    }

    public void DeleteBulk(List<DisablePrinterAccountingRule> disablePrinterAccountingRulesToDelete)
    {
      if (disablePrinterAccountingRulesToDelete.Any())
      {
        // The chunk size is read once per call. With 250 rules and a size of 100, the loop issues
        // three DELETEs covering 100, 100 and 50 IDs.
        int inSqlOperationBatchSize = DatabaseQuerySettingsRepositoryService.GetIn_SqlOperationBatchSize(_parametersRepository);

        int index = 0;

        // The Any check guarantees at least one rule, so the first pass of this loop always has a
        // chunk to delete.
        do
        {
          List<DisablePrinterAccountingRule> disablePrinterAccountingRulesToDeleteChunk = disablePrinterAccountingRulesToDelete.Skip(index).Take(inSqlOperationBatchSize).ToList();

          StringBuilder query = new StringBuilder("DELETE FROM DisablePrinterAccountingRules WHERE DisablePrinterAccountingRuleID IN (");
          foreach (DisablePrinterAccountingRule disablePrinterAccountingRule in disablePrinterAccountingRulesToDeleteChunk)
          {
            query.Append(disablePrinterAccountingRule.DisablePrinterAccountingRuleID + ",");
          }
          // Drops the trailing comma left by the loop, so IDs 5 and 7 end as "IN (5,7)" once the
          // closing parenthesis is appended.
          query.Remove(query.Length - 1, 1);
          query.Append(")");

          DBContext.Database.ExecuteSqlCommand(query.ToString());

          // Advances by the actual chunk count, so the last, shorter chunk brings index up to the
          // list size and ends the loop.
          index += disablePrinterAccountingRulesToDeleteChunk.Count;

        } while (index < disablePrinterAccountingRulesToDelete.Count);
      }
    }

    public IEnumerable<DisablePrinterAccountingRule> RetrieveAll()
    {
      // Returns the set itself, so the query is deferred and runs against the ambient context only
      // when enumerated.
      return DBContext.DisablePrinterAccountingRules;
    }

    private void AddBulkSqlCe(List<DisablePrinterAccountingRule> disablePrinterAccountingRulesToAdd)
    {
      // The table has no DisablePrinterAccountingRuleID column, so the bulk insert supplies only
      // PrimaryKeyDC, Pattern and Type.
      DataTable dt = new DataTable();

      dt.Columns.Add(new DataColumn("PrimaryKeyDC", typeof(int)));
      dt.Columns.Add(new DataColumn("Pattern", typeof(string)));
      dt.Columns.Add(new DataColumn("Type", typeof(int)));

      foreach (var disablePrinterAccountingRule in disablePrinterAccountingRulesToAdd)
      {
        DataRow dr = dt.NewRow();
        dr["PrimaryKeyDC"] = disablePrinterAccountingRule.PrimaryKeyDC;
        dr["Pattern"] = disablePrinterAccountingRule.Pattern;
        // Type is stored as the int its GetHashCode returns, the same value the Compact UPDATE
        // path writes.
        dr["Type"] = disablePrinterAccountingRule.Type.GetHashCode();
        dt.Rows.Add(dr);
      }

      SqlCeBulkUtilities.AddBulk(DBContext.Database.Connection.ConnectionString, dt, "DisablePrinterAccountingRules");
    }

    private void UpdateBulkSqlCe(List<DisablePrinterAccountingRule> disablePrinterAccountingRulesToUpdate)
    {
      // Each rule becomes its own UPDATE keyed by DisablePrinterAccountingRuleID, with values
      // passed as typed parameters rather than spliced into the SQL text.
      foreach (var disablePrinterAccountingRule in disablePrinterAccountingRulesToUpdate)
      {
        StringBuilder query = new StringBuilder("UPDATE DisablePrinterAccountingRules SET Pattern=@pattern, ");
        query.Append("PrimaryKeyDC=@primaryKeyDC, ");
        query.Append("Type=@type ");
        query.Append("WHERE DisablePrinterAccountingRuleID = @disablePrinterAccountingRuleID");

        System.Data.SqlServerCe.SqlCeParameter pattern = new System.Data.SqlServerCe.SqlCeParameter("@pattern", SqlDbType.NVarChar);
        System.Data.SqlServerCe.SqlCeParameter primaryKeyDC = new System.Data.SqlServerCe.SqlCeParameter("@primaryKeyDC", SqlDbType.Int);
        System.Data.SqlServerCe.SqlCeParameter type = new System.Data.SqlServerCe.SqlCeParameter("@type", SqlDbType.Int);
        System.Data.SqlServerCe.SqlCeParameter disablePrinterAccountingRuleID = new System.Data.SqlServerCe.SqlCeParameter("@disablePrinterAccountingRuleID", SqlDbType.Int);

        disablePrinterAccountingRuleID.Value = disablePrinterAccountingRule.DisablePrinterAccountingRuleID;
        pattern.Value = disablePrinterAccountingRule.Pattern;
        type.Value = disablePrinterAccountingRule.Type.GetHashCode();
        primaryKeyDC.Value = disablePrinterAccountingRule.PrimaryKeyDC;

        DBContext.Database.ExecuteSqlCommand(query.ToString(),
          disablePrinterAccountingRuleID,
          pattern,
          primaryKeyDC,
          type);
      }
    }

    public void DeleteAll()
    {
      // Removes every row in one raw statement without loading any entities.
      DBContext.Database.ExecuteSqlCommand("DELETE FROM DisablePrinterAccountingRules");
    }
  }
}
