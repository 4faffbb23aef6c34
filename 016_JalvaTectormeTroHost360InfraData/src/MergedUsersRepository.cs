/*
 * Stores and queries merged-user links, each tying a bound user to a main user, through the
 * ambient Host360Context. Bulk adds branch on the connection type: SQL Server Compact gets a
 * DataTable bulk insert, and other connections use EFBatchOperation. Every read eagerly loads both
 * users together with their Domain. The lookups differ only in whether they match the bound user's
 * ID, the bound user's PrimaryKeyDC or the main user's PrimaryKeyDC.
 */
namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF
{
  using Infra.Data.EF.Common;
  using ndd.EntityFramework.Extensions;
  using tormeTro.Host.Infra.EFManager;
  using JalvaTec.tormeTro.Host._360.Domain.UsersModule.MergedUsersModule;
  using JalvaTec.tormeTro.Host._360.Infra.Data.EF;
  using System.Collections.Generic;
  using System.Data;
  using System.Data.Entity;
  using System.Linq;

  public class MergedUsersRepository : IMergedUsersRepository
  {
    private readonly IAmbientDbContextLocator _ambientDbContextLocator;

    private Host360Context DBContext
    {
      get
      {
        return _ambientDbContextLocator.Get<Host360Context>();
      }
    }

    public MergedUsersRepository(
      IAmbientDbContextLocator ambientDbContextLocator)
    {
      _ambientDbContextLocator = ambientDbContextLocator;
    }

    public void AddBulk(IEnumerable<MergedUser> mergedUsersToAdd)
    {
      // Any enumerates the sequence once and the chosen insert enumerates it again, so a lazily
      // built sequence is produced twice.
      if (mergedUsersToAdd.Any())
      {
        if (DBContext.Database.Connection is System.Data.SqlServerCe.SqlCeConnection)
        {
          this.AddBulkSqlCe(mergedUsersToAdd);
        }
        else
        {
          EFBatchOperation.For(DBContext, DBContext.MergedUsers).InsertAll(mergedUsersToAdd);
        }
      }
    }

    private void AddBulkSqlCe(IEnumerable<MergedUser> mergedUsersToAdd)
    {
      DataTable dt = new DataTable();

      // Unlike the printer-rule table, MergedUserID is copied in, so the bulk insert writes the
      // caller's own ID values.
      dt.Columns.Add(new DataColumn("MergedUserID", typeof(int)));
      dt.Columns.Add(new DataColumn("MainUserID", typeof(int)));
      dt.Columns.Add(new DataColumn("BoundUserID", typeof(int)));

      foreach (var mergedUser in mergedUsersToAdd)
      {
        DataRow dr = dt.NewRow();
        dr["MergedUserID"] = mergedUser.MergedUserID;
        dr["MainUserID"] = mergedUser.MainUserID;
        dr["BoundUserID"] = mergedUser.BoundUserID;
        dt.Rows.Add(dr);
      }

      SqlCeBulkUtilities.AddBulk(DBContext.Database.Connection.ConnectionString, dt, "MergedUsers");
    }

    public void DeleteAll()
    {
      DBContext.Database.ExecuteSqlCommand("DELETE FROM MergedUsers");
    }

    public MergedUser RetrieveMainUserByBound(int boundUserId)
    {
      // Returns the first link whose BoundUserID matches, or null when none does.
      return DBContext.MergedUsers
        .Include(u => u.BoundUser.Domain)
        .Include(u => u.MainUser.Domain)
        .Where(m => m.BoundUserID == boundUserId)
        .FirstOrDefault();
    }

    public MergedUser RetrieveMainUserByBoundUserPrimaryKeyDC(int boundUserPrimaryKeyDC)
    {
      return DBContext.MergedUsers
        .Include(u => u.BoundUser.Domain)
        .Include(u => u.MainUser.Domain)
        .Where(m => m.BoundUser.PrimaryKeyDC == boundUserPrimaryKeyDC)
        .FirstOrDefault();
    }

    public IEnumerable<MergedUser> RetrieveManyByMainUserPrimaryKeyDC(int mainUserPrimaryKeyDC)
    {
      // The query is returned unexecuted, so it runs only when enumerated and needs the ambient
      // context to still be usable at that point.
      return DBContext.MergedUsers
        .Include(u => u.BoundUser.Domain)
        .Include(u => u.MainUser.Domain)
        .Where(m => m.MainUser.PrimaryKeyDC == mainUserPrimaryKeyDC);
    }

    public IEnumerable<MergedUser> RetrieveAll()
    {
      return DBContext.MergedUsers
        .Include(u => u.BoundUser.Domain)
        .Include(u => u.MainUser.Domain);
    }
  }
}
