/*
 * Stores and loads synchronized accounts in the cache database through whichever context the
 * ambient locator currently supplies. Bulk inserts and updates take one of two paths depending on
 * the connection type: a SQL Server Compact path, or an EF batch-extension path. Removals run raw
 * SQL in batches, and every removal clears ParentAccountID links before deleting, so rows in the
 * same set no longer point at each other. Account IDs are set by callers, and the last used value
 * is kept as a parameter through the parameters repository.
 */
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Entities;
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Interfaces.Repositories;
using JalvaTec.tormeTro.Host._360.LdapSync.Infra.Data.EF.Common;
using JalvaTec.tormeTro.Host.Infra.EFManager;
using System.Collections.Generic;
using System.Data.Entity;
using ndd.EntityFramework.Extensions;
using System.Linq;
using System.Text;
using System.Data.SqlServerCe;
using System.Data;

namespace JalvaTec.tormeTro.Host._360.LdapSync.Infra.Data.EF
{
    public class AccountsRepository : IAccountsRepository, ICodeGeneratedIDEntity<int>
    {
        private readonly IParametersRepository _parametersRepository;
        private readonly IAmbientDbContextLocator _ambientDbContextLocator;

        /// <summary>
        /// Resolved anew on every access rather than cached, so each call works against whatever
        /// context the current ambient scope provides.
        /// </summary>
        private LdapSyncCacheContext DBContext { get { return _ambientDbContextLocator.Get<LdapSyncCacheContext>(); } }

        public AccountsRepository(IAmbientDbContextLocator ambientDbContextLocator, IParametersRepository parametersRepository)
        {
            _parametersRepository = parametersRepository;
            _ambientDbContextLocator = ambientDbContextLocator;
        }        

        public List<Account> RetrieveAll()
        {
            // Include loads each account's Domain in the same query, so callers can read
            // account.Domain without a further lookup.
            return DBContext.Accounts.Include(a => a.Domain).ToList();
        }

        public List<Account> RetrieveAll(int domainID)
        {
            return DBContext.Accounts.Include(a => a.Domain).Where(account => account.DomainID == domainID).ToList();
        }

        public void AddBulk(List<Account> accountsToAdd, int? batchSize = null)
        {
            // SQL Server Compact connections are handled by AddBulkSqlCe; all other connections go
            // to the EF batch extension, which receives batchSize unchanged.
            if (DBContext.Database.Connection is SqlCeConnection)
            {
                AddBulkSqlCe(accountsToAdd);

                return;
            }

            var batch = EFBatchOperation.For(DBContext, DBContext.Accounts);
            batch.InsertAll(accountsToAdd, batchSize: batchSize);
        }

        public void RemoveBulk(List<Account> accountsToRemove, int batchSize)
        {
            // An empty list does nothing, because the loop below always strips a trailing comma
            // and expects at least one ID.
            if (accountsToRemove.Any())
            {
                // Parent links of every listed account are cleared before any delete runs, so an
                // account deleted in an early batch is no longer named as parent by one deleted in
                // a later batch.
                RemoveParentReferenceBulk(accountsToRemove, batchSize);

                int total = 0;

                do
                {
                    // Worked example: 5 accounts with batchSize 2 give batches of 2, 2 and 1 while
                    // total goes 2, 4, 5, and the loop stops once total reaches the list count.
                    var deleteBatch = accountsToRemove.Skip(total).Take(batchSize).ToList();

                    StringBuilder query = new StringBuilder();

                    query.Append("DELETE FROM Accounts WHERE AccountID IN (");

                    foreach (var account in deleteBatch)
                    {
                        query.Append(account.AccountID.ToString() + ",");
                    }

                    // Drops the comma after the last ID, so IDs 7 and 9 produce IN (7,9).
                    query.Remove(query.Length - 1, 1);

                    query.Append(")");

                    DBContext.Database.ExecuteSqlCommand(query.ToString());

                    total += deleteBatch.Count;

                }
                while (total < accountsToRemove.Count);

            }

        }

        /// <summary>
        /// Uses the same batching as RemoveBulk but sets ParentAccountID to NULL on the listed
        /// accounts themselves; links to them from accounts outside the list are left as they are.
        /// </summary>
        private void RemoveParentReferenceBulk(List<Account> accounts, int batchSize)
        {
            if (accounts.Any())
            {

                int total = 0;

                do
                {
                    var updateBatch = accounts.Skip(total).Take(batchSize).ToList();

                    StringBuilder query = new StringBuilder();

                    query.Append("UPDATE Accounts SET ParentAccountID = NULL WHERE AccountID IN (");

                    foreach (var account in updateBatch)
                    {
                        query.Append(account.AccountID.ToString() + ",");
                    }

                    query.Remove(query.Length - 1, 1);

                    query.Append(")");

                    DBContext.Database.ExecuteSqlCommand(query.ToString());

                    total += updateBatch.Count;

                }
                while (total < accounts.Count);

            }

        }

        /// <summary>
        /// Clears every parent link in the domain first and then deletes all of the domain's
        /// accounts, so no account being deleted still names another as parent.
        /// </summary>
        public void RemoveAll(int domainID)
        {
            RemoveParentReferenceBulk(domainID);
            DBContext.Database.ExecuteSqlCommand(string.Format("DELETE FROM Accounts WHERE DomainID = {0}", domainID));
        }

        private void RemoveParentReferenceBulk(int domainID)
        {
            DBContext.Database.ExecuteSqlCommand(string.Format("UPDATE Accounts SET ParentAccountID = NULL WHERE DomainID = {0}", domainID));
        }

        /// <summary>
        /// Only Code, Name, DistinguishedName and ParentAccountID are written on either path;
        /// DomainID and any other columns keep their stored values.
        /// </summary>
        public void UpdateBulk(List<Account> accountsToUpdate, int? batchSize = null)
        {
            if (DBContext.Database.Connection is SqlCeConnection)
            {
                UpdateBulkSqlCe(accountsToUpdate);

                return;
            }

            var batch = EFBatchOperation.For(DBContext, DBContext.Accounts);
            batch.UpdateAll(accountsToUpdate, spec =>
            {
                spec.ColumnsToUpdate(acc => acc.Code, acc => acc.Name, acc => acc.DistinguishedName, acc => acc.ParentAccountID);
            }, batchSize: batchSize);
        }

        /// <summary>
        /// The last account ID is held as the AccountsLastID parameter in the parameters
        /// repository, not derived from the Accounts table.
        /// </summary>
        public int GetLastID()
        {
            return IDController.GetLastID<int>(_parametersRepository, ParameterType.AccountsLastID);
        }

        public void SetLastID(int lastIDValue)
        {
            IDController.SetLastID<int>(_parametersRepository, ParameterType.AccountsLastID, lastIDValue);
        }

        /// <summary>
        /// Runs one parameterized UPDATE per account. The parameters are created fresh on each pass
        /// because an ADO.NET parameter object can belong to only one command's collection.
        /// </summary>
        private void UpdateBulkSqlCe(List<Account> accountsToUpdate)
        {
            foreach (var account in accountsToUpdate)
            {
                string updateQuery = "UPDATE Accounts SET Code=@code, Name=@name, DistinguishedName=@distinguishedName, ParentAccountID=@parentAccountID WHERE AccountID = @accountID";

                var code = new SqlCeParameter("@code", SqlDbType.NVarChar);
                var name = new SqlCeParameter("@name", SqlDbType.NVarChar);
                var distinguishedName = new SqlCeParameter("@distinguishedName", SqlDbType.NVarChar);
                var parentAccountID = new SqlCeParameter("@parentAccountID", SqlDbType.Int);
                var accountID = new SqlCeParameter("@accountID", SqlDbType.Int);

                accountID.Value = account.AccountID;

                // A parameter whose value is a .NET null is not sent as SQL NULL, so a missing
                // Code or ParentAccountID is mapped to DBNull explicitly.
                if (account.Code != null)
                {
                    code.Value = account.Code;
                }
                else
                {
                    code.Value = System.DBNull.Value;
                }

                name.Value = account.Name;
                distinguishedName.Value = account.DistinguishedName;
                if (account.ParentAccountID.HasValue)
                {
                    parentAccountID.Value = account.ParentAccountID;
                }
                else
                {
                    parentAccountID.Value = System.DBNull.Value;
                }

                DBContext.Database.ExecuteSqlCommand(updateQuery, code, name, distinguishedName, parentAccountID, accountID);
            }
        }

        /// <summary>
        /// Builds a DataTable whose column names match the Accounts table and hands it to
        /// SqlCeBulkUtilities with the connection string, so none of the accounts are attached to
        /// the EF context.
        /// </summary>
        private void AddBulkSqlCe(List<Account> accountsToAdd)
        {
            DataTable dt = new DataTable();

            dt.Columns.Add(new DataColumn("AccountID", typeof(int)));
            dt.Columns.Add(new DataColumn("Code", typeof(string)));
            dt.Columns.Add(new DataColumn("Name", typeof(string)));
            dt.Columns.Add(new DataColumn("DistinguishedName", typeof(string)));
            dt.Columns.Add(new DataColumn("ParentAccountID", typeof(int)));
            dt.Columns.Add(new DataColumn("DomainID", typeof(int)));

            foreach (var account in accountsToAdd)
            {
                DataRow dr = dt.NewRow();

                dr["AccountID"] = account.AccountID;
                if (account.Code != null)
                {
                    dr["Code"] = account.Code;
                }
                else
                {
                    dr["Code"] = System.DBNull.Value;

                }
                dr["Name"] = account.Name;
                dr["DistinguishedName"] = account.DistinguishedName;
                if (account.ParentAccountID.HasValue)
                {
                    dr["ParentAccountID"] = account.ParentAccountID.Value;
                }
                else
                {
                    dr["ParentAccountID"] = System.DBNull.Value;
                }

                // DomainID is taken from the Domain navigation property, not from
                // account.DomainID, so every account must have Domain set or this line throws.
                dr["DomainID"] = account.Domain.DomainObjectID;

                dt.Rows.Add(dr);
            }

            SqlCeBulkUtilities.AddBulk(DBContext.Database.Connection.ConnectionString, dt, "Accounts");
        }
    }
}
