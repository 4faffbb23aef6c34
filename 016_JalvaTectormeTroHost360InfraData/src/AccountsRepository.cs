/*
 * Reads and writes Account rows through the Host360Context that the ambient locator supplies,
 * fetching that context again on every DBContext access instead of holding one. Bulk add and
 * update choose a path by connection type: SQL Server Compact gets a DataTable or per-row
 * parameterised commands, and other providers go through EFBatchOperation. Deletes and lookups by
 * PrimaryKeyDC split their input into chunks whose size is read from the parameters repository,
 * which keeps each IN list bounded. Raw SQL commands run on the database at once and are not
 * deferred to a later SaveChanges.
 */
using ndd.EntityFramework.Extensions;
using JalvaTec.tormeTro.Host.Infra.EFManager;
using JalvaTec.tormeTro.Host._360.Infra.Data.EF.Common;
using JalvaTec.tormeTro.Host._360.Domain.AccountsModule;
using JalvaTec.tormeTro.Host._360.Domain.ParametersModule;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.Data;
using System.Linq;
using System.Text;
using JalvaTec.tormeTro.Host._360.Infra.Data.EF.RepositoryServices;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF
{
    public class AccountsRepository : IAccountsRepository
    {
        private readonly IAmbientDbContextLocator _ambientDbContextLocator;
        /// <summary>
        /// Only used to read the chunk size for DeleteBulk and RetrieveManyByPrimaryKeyDC.
        /// </summary>
        private readonly IParametersRepository _parametersRepository;
        private Host360Context DBContext
        {
            get
            {
                return _ambientDbContextLocator.Get<Host360Context>();
            }
        }

        public AccountsRepository(IAmbientDbContextLocator ambientDbContextLocator, IParametersRepository parametersRepository)
        {
            _ambientDbContextLocator = ambientDbContextLocator;
            _parametersRepository = parametersRepository;
        }

        public IEnumerable<Account> RetrieveAll()
        {
            // Returns the set itself, so no query runs until the caller enumerates it, and each
            // enumeration queries the database again.
            return DBContext.Accounts;
        }

        public void AddBulk(List<Account> accountsToAdd)
        {
            // An empty list does nothing, so neither bulk path is handed zero rows.
            if (accountsToAdd.Any())
            {
                // SQL Server Compact connections go through AddBulkSqlCe and its DataTable; any
                // other connection uses EFBatchOperation's InsertAll.
                if (DBContext.Database.Connection is SqlCeConnection)
                    AddBulkSqlCe(accountsToAdd);
                else
                    EFBatchOperation.For(DBContext, DBContext.Accounts).InsertAll(accountsToAdd);
            }
        }

        public void UpdateBulk(List<Account> accountsToUpdate)
        {
            if (accountsToUpdate.Any())
            {
                // Both paths write the same three columns, Name, Code and SelectionType, matched
                // by AccountID; PrimaryKeyDC is left unchanged by an update.
                if (DBContext.Database.Connection is SqlCeConnection)
                    UpdateBulkSqlCe(accountsToUpdate);
                else
                    EFBatchOperation.For(DBContext, DBContext.Accounts).UpdateAll(accountsToUpdate, x => x.ColumnsToUpdate(acc => acc.Name, acc => acc.Code, acc => acc.SelectionType));
            }
        }

        public void DeleteBulk(List<Account> accountsToDelete)
        {
            if (accountsToDelete.Any())
            {
                // The chunk size comes from the parameters repository; with 5 accounts and a size
                // of 2 the loop runs three times, over 2, 2 and 1 IDs.
                var batchSize = DatabaseQuerySettingsRepositoryService.GetIn_SqlOperationBatchSize(_parametersRepository);
                var itemsDeleted = 0;

                do
                {
                    // Skipping by the running count makes each pass take the next slice of the
                    // caller's list, in its original order.
                    var currentAccountsToDeleteBatch = accountsToDelete.Skip(itemsDeleted).Take(batchSize).ToList();

                    var stringBuilderDeleteAccounts = new StringBuilder();
                    stringBuilderDeleteAccounts.Append("DELETE FROM Accounts WHERE AccountID IN (");

                    var stringBuilderUnasignAccountsInUser = new StringBuilder();
                    stringBuilderUnasignAccountsInUser.Append("UPDATE Users SET AccountID = null WHERE AccountID IN (");

                    var stringBuilderRemoveAccountsInSelectableAccounts = new StringBuilder();
                    stringBuilderRemoveAccountsInSelectableAccounts.Append("DELETE FROM UserSelectableAccounts WHERE AccountID IN (");

                    // Every ID in the chunk is appended with a trailing comma to all three
                    // statements, so all three always name the same IDs.
                    foreach (var account in currentAccountsToDeleteBatch)
                    {
                        stringBuilderDeleteAccounts.Append(account.AccountID.ToString() + ",");
                        stringBuilderUnasignAccountsInUser.Append(account.AccountID.ToString() + ",");
                        stringBuilderRemoveAccountsInSelectableAccounts.Append(account.AccountID.ToString() + ",");
                    }
                    // Drops the comma left by the last ID before closing the list, e.g. "IN (4,7,"
                    // becomes "IN (4,7)".
                    stringBuilderDeleteAccounts.Remove(stringBuilderDeleteAccounts.Length - 1, 1);
                    stringBuilderDeleteAccounts.Append(")");

                    stringBuilderUnasignAccountsInUser.Remove(stringBuilderUnasignAccountsInUser.Length - 1, 1);
                    stringBuilderUnasignAccountsInUser.Append(")");

                    stringBuilderRemoveAccountsInSelectableAccounts.Remove(stringBuilderRemoveAccountsInSelectableAccounts.Length - 1, 1);
                    stringBuilderRemoveAccountsInSelectableAccounts.Append(")");

                    // Links in UserSelectableAccounts are deleted and Users pointing at these
                    // accounts are set to null before the accounts themselves go, so no row is
                    // left referring to a deleted AccountID.
                    DBContext.Database.ExecuteSqlCommand(stringBuilderRemoveAccountsInSelectableAccounts.ToString());
                    DBContext.Database.ExecuteSqlCommand(stringBuilderUnasignAccountsInUser.ToString());
                    DBContext.Database.ExecuteSqlCommand(stringBuilderDeleteAccounts.ToString());

                    // Advancing by the real chunk count, which is smaller than batchSize on the
                    // last pass, makes the loop stop exactly at the list's length.
                    itemsDeleted += currentAccountsToDeleteBatch.Count;
                }
                while (itemsDeleted < accountsToDelete.Count);
            }
        }

        private void AddBulkSqlCe(List<Account> accountsToAdd)
        {
            // Column names and types follow the Account properties that are written to the
            // Accounts table.
            var accountsDataTable = new DataTable();
            accountsDataTable.Columns.Add(new DataColumn("AccountID", typeof(int)));
            accountsDataTable.Columns.Add(new DataColumn("Name", typeof(string)));
            accountsDataTable.Columns.Add(new DataColumn("Code", typeof(string)));
            accountsDataTable.Columns.Add(new DataColumn("PrimaryKeyDC", typeof(int)));
            accountsDataTable.Columns.Add(new DataColumn("SelectionType", typeof(int)));

            foreach (var account in accountsToAdd)
            {
                DataRow row = accountsDataTable.NewRow();
                row["AccountID"] = account.AccountID;
                row["Name"] = account.Name;
                row["Code"] = account.Code;
                row["PrimaryKeyDC"] = account.PrimaryKeyDC;
                row["SelectionType"] = account.SelectionType;
                accountsDataTable.Rows.Add(row);
            }

            SqlCeBulkUtilities.AddBulk(DBContext.Database.Connection.ConnectionString, accountsDataTable, "Accounts");
        }

        private void UpdateBulkSqlCe(List<Account> accountsToUpdate)
        {
            // One UPDATE is built and executed per account, so 100 accounts mean 100 separate
            // commands.
            foreach (var account in accountsToUpdate)
            {
                var sql = @"UPDATE Accounts SET Code=@code, Name=@name, SelectionType=@selectionType WHERE AccountID = @accountID";

                var codeParam = new SqlCeParameter("@code", SqlDbType.NVarChar);
                var nameParam = new SqlCeParameter("@name", SqlDbType.NVarChar);
                var selectionTypeParam = new SqlCeParameter("@selectionType", SqlDbType.Int);
                var accountIDParam = new SqlCeParameter("@accountID", SqlDbType.Int) { Value = account.AccountID };

                nameParam.Value = account.Name;
                // The SelectionType enum is turned into an int through GetHashCode to fill the Int
                // parameter.
                selectionTypeParam.Value = account.SelectionType.GetHashCode();

                // A null Code is sent as DBNull.Value, since ADO.NET does not treat a null
                // parameter Value as SQL NULL.
                if (account.Code != null)
                    codeParam.Value = account.Code;
                else
                    codeParam.Value = System.DBNull.Value;

                DBContext.Database.ExecuteSqlCommand(sql, codeParam, nameParam, selectionTypeParam, accountIDParam);
            }
        }

        public IEnumerable<Account> RetrieveManyByPrimaryKeyDC(List<int> primaryKeyDCsToRetrieve)
        {
            var batchSize = DatabaseQuerySettingsRepositoryService.GetIn_SqlOperationBatchSize(_parametersRepository);
            var accounts = new List<Account>();
            var totalPrimaryKeyDConsIterated = 0;

            // The do-while runs at least once: an empty list still issues one query with an empty
            // Contains, which matches nothing, and then 0 < 0 ends the loop.
            do
            {
                var batchToRetrieve = primaryKeyDCsToRetrieve.Skip(totalPrimaryKeyDConsIterated).Take(batchSize).ToList();
                // Each chunk becomes its own query whose IN list holds only that chunk's keys;
                // AddRange loads the results at once, so the returned list is fully materialised.
                accounts.AddRange(DBContext.Accounts.Where(u => batchToRetrieve.Contains(u.PrimaryKeyDC)));
                totalPrimaryKeyDConsIterated += batchToRetrieve.Count;
            }
            while (totalPrimaryKeyDConsIterated < primaryKeyDCsToRetrieve.Count);

            return accounts;
        }

        public void DeleteAll()
        {
            // Runs against the database at once; unlike DeleteBulk it leaves Users and
            // UserSelectableAccounts untouched, and accounts already loaded stay in the context.
            DBContext.Database.ExecuteSqlCommand("DELETE FROM Accounts");
        }

        public IEnumerable<Account> RetrieveSelectableAccounts()
        {
            // Any selection type other than NonSelectable counts as selectable; the query stays
            // deferred until it is enumerated.
            return DBContext.Accounts
                            .Where(a => a.SelectionType != AccountSelectionType.NonSelectable);
        }

        public Account RetrieveSelectableByPrimaryKeyDC(int primaryKeyDCToRetrieve)
        {
            // Returns null when no account has this PrimaryKeyDC or when the matching account is
            // NonSelectable.
            return DBContext.Accounts
                            .FirstOrDefault(a => a.PrimaryKeyDC == primaryKeyDCToRetrieve && 
                                                 a.SelectionType != AccountSelectionType.NonSelectable);
        }
    }
}
