/*
 * Stores and reads the links between users and the accounts they may select, in the
 * UserSelectableAccounts table, through the ambient Entity Framework context. Reads return account
 * queries filtered by selection type or by user. Bulk writes take domain accounts: AddBulk expands
 * each account's allowed users into link entities and inserts them, and DeleteBulk removes links
 * by account ID in batches sized by a stored parameter. SQL Server Compact connections get their
 * own insert path.
 */
using JalvaTec.tormeTro.Host._360.Domain.AccountsModule;
using JalvaTec.tormeTro.Host._360.Domain.ParametersModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserSelectableAccountModule;
using JalvaTec.tormeTro.Host._360.Infra.Data.EF.Common;
using JalvaTec.tormeTro.Host._360.Infra.Data.EF.Entities;
using JalvaTec.tormeTro.Host._360.Infra.Data.EF.RepositoryServices;
using JalvaTec.tormeTro.Host.Infra.EFManager;
using ndd.EntityFramework.Extensions;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.SqlServerCe;
using System.Linq;
using System.Text;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF
{
    public class UserSelectableAccountsRepository : IUserSelectableAccountsRepository
    {
        #region ATTRIBUTES
        private readonly IAmbientDbContextLocator _ambientDbContextLocator;
        private readonly IParametersRepository _parametersRepository;
        #endregion

        #region PROPERTIES
        /// <summary>
        /// Fetched from the locator on every access, so each call works against whichever
        /// Host360Context is ambient at that moment.
        /// </summary>
        private Host360Context DBContext
        {
            get { return _ambientDbContextLocator.Get<Host360Context>(); }
        }
        #endregion

        #region CONSTRUCTOR        
        public UserSelectableAccountsRepository(IAmbientDbContextLocator ambientDbContextLocator, IParametersRepository parametersRepository)
        {
            _ambientDbContextLocator = ambientDbContextLocator;
            _parametersRepository = parametersRepository;
        }
        #endregion

        #region PUBLIC METHODS
        /// <summary>
        /// The query is deferred and runs only when the caller enumerates it, against the context
        /// that is ambient at that time.
        /// </summary>
        public IEnumerable<Account> RetrieveAccountsSelectableByEveryone()
        {
            return DBContext.Accounts.Where(ac => ac.SelectionType == AccountSelectionType.Everyone);
        }

        /// <summary>
        /// Matches links by the user's PrimaryKeyDC and returns the linked accounts, one per
        /// matching link row.
        /// </summary>
        public IEnumerable<Account> RetrieveUserSelectableAccounts(int userPrimaryKeyDC)
        {
            return DBContext.UserSelectableAccounts.Include(p => p.Account).Include(p => p.User).Include(p => p.User.Domain)
                .Where(uAcc => uAcc.User.PrimaryKeyDC == userPrimaryKeyDC)
                .Select(uAcc => uAcc.Account);
        }
        #endregion

        #region PUBLIC METHODS IRepositoryBulkUpdate
        public void AddBulk(List<Account> accountsToUpdate)
        {
            int sqlOperationBatchSize = DatabaseQuerySettingsRepositoryService.GetIn_SqlOperationBatchSize(_parametersRepository);

            // Builds one link per account and allowed user pair; an empty result skips both insert
            // paths.
            var usersSelectableAccountsToAdd = GetUserSelectableAccounts(accountsToUpdate);

            if (usersSelectableAccountsToAdd.Any())
            {
                // A SqlCeConnection goes through the DataTable bulk helper instead of
                // EFBatchOperation, and the method returns before the generic insert.
                if (DBContext.Database.Connection is SqlCeConnection)
                {
                    AddBulkSqlCe(usersSelectableAccountsToAdd);
                    return;
                }

                EFBatchOperation.For(DBContext, DBContext.UserSelectableAccounts).InsertAll(usersSelectableAccountsToAdd, null, null);
            }
        }

        public void DeleteBulk(List<Account> accountsToUpdate)
        {
            // Caps how many account IDs go into a single IN list.
            int sqlOperationBatchSize = DatabaseQuerySettingsRepositoryService.GetIn_SqlOperationBatchSize(_parametersRepository);

            int skip = 0;

            var listUsersAndAccounts = DBContext.UserSelectableAccounts.ToList();

            // With a batch size of 2 and 5 accounts, this sends three DELETE statements for 2, 2
            // and 1 IDs. An empty list runs the body once, issues nothing and ends, since skip
            // stays 0.
            do
            {
                var accountsToDelete = accountsToUpdate.Skip(skip).Take(sqlOperationBatchSize).ToList();
                var accountsIdsToDelete = accountsToDelete.Select(a => a.AccountID).ToList();

                if (accountsIdsToDelete.Count > 0)
                {
                    StringBuilder sqlOperation = new StringBuilder();

                    sqlOperation.Append($"DELETE FROM UserSelectableAccounts WHERE AccountID IN (");
                    foreach (var accId in accountsIdsToDelete)
                    {
                        sqlOperation.Append(accId.ToString() + ",");
                    }
                    // Drops the comma left after the last ID; the Count check above ensures at
                    // least one ID was appended.
                    sqlOperation.Remove(sqlOperation.Length - 1, 1);
                    sqlOperation.Append(")");

                    DBContext.Database.ExecuteSqlCommand(sqlOperation.ToString());
                }

                // Advances by the number actually taken, so the last, shorter batch still brings
                // skip up to the list count.
                skip += accountsToDelete.Count;
            }
            while (skip < accountsToUpdate.Count);
        }

        /// <summary>
        /// Column names must match the UserSelectableAccounts table, since the rows are copied by
        /// name through the connection string of the current context.
        /// </summary>
        private void AddBulkSqlCe(List<Entities.UserSelectableAccount> usersSelectableAccountsToAdd)
        {
            DataTable tableToAdd = new DataTable();
            tableToAdd.Columns.Add(new DataColumn("UserSelectableAccountID", typeof(int)));
            tableToAdd.Columns.Add(new DataColumn("UserID", typeof(int)));
            tableToAdd.Columns.Add(new DataColumn("AccountID", typeof(int)));

            foreach (var userSelectableAccount in usersSelectableAccountsToAdd)
            {
                var dr = tableToAdd.NewRow();

                dr["UserSelectableAccountID"] = userSelectableAccount.UserSelectableAccountID;
                dr["UserID"] = userSelectableAccount.UserID;
                dr["AccountID"] = userSelectableAccount.AccountID;

                tableToAdd.Rows.Add(dr);
            }

            SqlCeBulkUtilities.AddBulk(DBContext.Database.Connection.ConnectionString, tableToAdd, "UserSelectableAccounts");
        }

        /// <summary>
        /// SelectMany pairs each account with each of its SelectionAllowedUsers, so an account with
        /// 2 users and one with 3 give 5 links, and an account with no users gives none.
        /// </summary>
        private List<Entities.UserSelectableAccount> GetUserSelectableAccounts(List<Account> accounts)
        {
            var usersAccounts = accounts.SelectMany(account => account.SelectionAllowedUsers, (account, user) => new Entities.UserSelectableAccount
            {
                Account = account,
                User = user,
            });

            return usersAccounts.ToList();
        }
        #endregion

        #region TEST AUXILIAR METHOD
        /// <summary>
        /// This is for tests. It clears every user-account link and the last sync date of
        /// selectable accounts.
        /// </summary>
        public void DeleteAll()
        {
            // The parameter name comes from ParameterFactory and is passed as a SQL parameter, so
            // only that one sync-date row is removed.
            DBContext.Database.ExecuteSqlCommand("DELETE FROM Parameters WHERE ParameterName = {0}", ParameterFactory.GetParameter(ParameterType.UserSelectableAccountsLastSyncDate).ParameterName);
            DBContext.Database.ExecuteSqlCommand("DELETE FROM UserSelectableAccounts");
        }
        #endregion
    }
}
