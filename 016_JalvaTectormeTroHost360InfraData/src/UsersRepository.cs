/*
 * Stores and reads User rows for the Host360 entity context, and fetches that context from an
 * ambient locator on each use instead of holding one. Bulk insert and bulk update choose a path by
 * connection type. SQL Server Compact connections use hand-built DataTable rows or one
 * parameterised UPDATE per user, and other connections use EFBatchOperation. Bulk delete and keyed
 * retrieval split their input into batches, with the size read from the parameters repository, so
 * each generated IN list stays bounded. List retrievals can attach physical identifiers and
 * selectable accounts to the loaded users in memory by grouping those rows on user ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Entity;
using JalvaTec.tormeTro.Host._360.Domain.AccountsModule;
using JalvaTec.tormeTro.Host._360.Domain.ParametersModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserDomainsModule;
using JalvaTec.tormeTro.Host._360.Infra.Data.EF.Common;
using JalvaTec.tormeTro.Host._360.Infra.Data.EF.Entities;
using JalvaTec.tormeTro.Host._360.Infra.Data.EF.RepositoryServices;
using JalvaTec.tormeTro.Host.Infra.EFManager;
using ndd.EntityFramework.Extensions;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF
{
    /// <summary>
    /// Raw SQL calls run at once through ExecuteSqlCommand. Add only stages the entity in the
    /// context.
    /// </summary>
    public class UsersRepository : IUsersRepository
    {
        /// <summary>
        /// Supplies the current Host360Context. The repository keeps no context of its own.
        /// </summary>
        private readonly IAmbientDbContextLocator _ambientDbContextLocator;
        /// <summary>
        /// Read only to get the batch size used by DeleteBulk and RetrieveManyByPrimaryKeyDC.
        /// </summary>
        private readonly IParametersRepository _parametersRepository;

        /// <summary>
        /// Fetched anew on every access, so each call works against whatever context is ambient at
        /// the moment the property is read.
        /// </summary>
        private Host360Context DBContext
        {
            get { return _ambientDbContextLocator.Get<Host360Context>(); }
        }

        public UsersRepository(IAmbientDbContextLocator ambientDbContextLocator, IParametersRepository parametersRepository)
        {
            _ambientDbContextLocator = ambientDbContextLocator;
            _parametersRepository = parametersRepository;
        }

        /// <summary>
        /// An empty list returns at once without touching the connection. A type test on the live
        /// connection picks the path: SQL Server Compact goes to AddBulkSqlCe, and any other
        /// connection goes to the batch insert over the Users set.
        /// </summary>
        public void AddBulk(List<User> usersToAdd)
        {
            if (usersToAdd.Any())
            {
                if (DBContext.Database.Connection is System.Data.SqlServerCe.SqlCeConnection)
                {
                    AddBulkSqlCe(usersToAdd);
                }
                else
                {
                    EFBatchOperation.For(DBContext, DBContext.Users)
                        .InsertAll(usersToAdd);
                }
            }
        }

        /// <summary>
        /// Copies each user into a DataTable with one column per mapped value, then passes the
        /// whole table and the connection string to SqlCeBulkUtilities in one call. The nested
        /// Credential and ReleaserStorageQuota values are flattened into their own columns.
        /// </summary>
        private void AddBulkSqlCe(List<User> usersToAdd)
        {
            var tableToAddUsers = new DataTable();

            tableToAddUsers.Columns.Add(new DataColumn("UserID", typeof(int)));
            tableToAddUsers.Columns.Add(new DataColumn("PrimaryKeyDC", typeof(int)));
            tableToAddUsers.Columns.Add(new DataColumn("LogonName", typeof(string)));
            tableToAddUsers.Columns.Add(new DataColumn("Email", typeof(string)));
            tableToAddUsers.Columns.Add(new DataColumn("FullName", typeof(string)));
            tableToAddUsers.Columns.Add(new DataColumn("DomainID", typeof(int)));
            tableToAddUsers.Columns.Add(new DataColumn("AccountID", typeof(int)));
            tableToAddUsers.Columns.Add(new DataColumn("PinCode", typeof(string)));
            tableToAddUsers.Columns.Add(new DataColumn("SecurePinCode", typeof(string)));
            tableToAddUsers.Columns.Add(new DataColumn("Password", typeof(string)));
            tableToAddUsers.Columns.Add(new DataColumn("ReleaserStorageQuotaEnabled", typeof(bool)));
            tableToAddUsers.Columns.Add(new DataColumn("ReleaserStorageQuotaValue", typeof(long)));

            foreach (var u in usersToAdd)
            {
                var row = tableToAddUsers.NewRow();
                row["UserID"] = u.UserID;
                row["DomainID"] = u.DomainID;
                row["PrimaryKeyDC"] = u.PrimaryKeyDC;
                row["LogonName"] = u.LogonName;
                row["Email"] = u.Email;
                row["FullName"] = u.FullName;
                // A null AccountID and a zero AccountID both become NULL. For example, AccountID 0
                // gives a NULL cell and AccountID 12 gives 12.
                if ((u.AccountID != null) && (u.AccountID != 0))
                {
                    row["AccountID"] = u.AccountID;
                }
                else
                {
                    row["AccountID"] = DBNull.Value;
                }
                // A missing Credential sets all three credential columns to NULL instead of
                // reading through a null reference.
                if (u.Credential != null)
                {
                    row["PinCode"] = u.Credential.PinCode;
                    row["SecurePinCode"] = u.Credential.SecurePinCode;
                    row["Password"] = u.Credential.Password;
                }
                else
                {
                    row["PinCode"] = DBNull.Value;
                    row["SecurePinCode"] = DBNull.Value;
                    row["Password"] = DBNull.Value;
                }
                
                // A missing quota object sets both quota columns to NULL. A present one copies
                // Enabled and Value as they are.
                if (u.ReleaserStorageQuota != null)
                {
                    row["ReleaserStorageQuotaEnabled"] = u.ReleaserStorageQuota.Enabled;
                    row["ReleaserStorageQuotaValue"] = u.ReleaserStorageQuota.Value;
                }
                else
                {
                    row["ReleaserStorageQuotaEnabled"] = DBNull.Value;
                    row["ReleaserStorageQuotaValue"] = DBNull.Value;
                }

                tableToAddUsers.Rows.Add(row);
            }

            // Nothing is written until this point, after the loop has built every row.
            SqlCeBulkUtilities.AddBulk(DBContext.Database.Connection.ConnectionString, tableToAddUsers, "Users");
        }

        /// <summary>
        /// Deletes users by ID in batches, sending three raw DELETE statements per batch. The
        /// statements act directly on the database, so User entities already tracked by the context
        /// are not updated.
        /// </summary>
        public void DeleteBulk(List<User> usersToDelete)
        {
            if (usersToDelete.Any())
            {
                    // The batch size caps how many IDs go into each IN list.
                    var batchSize = DatabaseQuerySettingsRepositoryService.GetIn_SqlOperationBatchSize(_parametersRepository);
                    int deletedUsers = 0;
                    // Example with batch size 2 and IDs 5, 7, 9: the first pass builds IN (5,7),
                    // the second builds IN (9), and the loop ends when deletedUsers reaches 3.
                    do
                    {
                        var batchOfUsersToDelete = usersToDelete.Skip(deletedUsers).Take(batchSize).ToList();
                        var sqlQuery = new System.Text.StringBuilder();
                        sqlQuery.Append("DELETE FROM Users WHERE UserID IN (");

                        var userSelectableAccountsSqlQuery = new System.Text.StringBuilder();
                        userSelectableAccountsSqlQuery.Append("DELETE FROM UserSelectableAccounts WHERE UserID IN (");
                        var mergedUsersSqlQuery = new System.Text.StringBuilder();
                        mergedUsersSqlQuery.Append("DELETE FROM MergedUsers WHERE BoundUserID IN (");
                        foreach (var userToDelete in batchOfUsersToDelete)
                        {
                            // Each ID is appended with a trailing comma. UserID is an integer, so
                            // its text goes straight into the statement.
                            sqlQuery.Append(userToDelete.UserID.ToString() + ",");
                            userSelectableAccountsSqlQuery.Append(userToDelete.UserID.ToString() + ",");
                            mergedUsersSqlQuery.Append(userToDelete.UserID.ToString() + ",");
                        }
                        // Removes the comma after the last ID before closing the list. The Any
                        // guard and the loop condition ensure each batch holds at least one ID, so
                        // the removed character is never the opening parenthesis.
                        sqlQuery.Remove(sqlQuery.Length - 1, 1);
                        sqlQuery.Append(")");
                        userSelectableAccountsSqlQuery.Remove(userSelectableAccountsSqlQuery.Length - 1, 1);
                        userSelectableAccountsSqlQuery.Append(")");
                        mergedUsersSqlQuery.Remove(mergedUsersSqlQuery.Length - 1, 1);
                        mergedUsersSqlQuery.Append(")");

                        // MergedUsers rows bound to these users and their UserSelectableAccounts
                        // rows are deleted before the Users rows. This order means nothing that
                        // refers to these user IDs is left when they go.
                        DBContext.Database.ExecuteSqlCommand(mergedUsersSqlQuery.ToString());
                        DBContext.Database.ExecuteSqlCommand(userSelectableAccountsSqlQuery.ToString());
                        DBContext.Database.ExecuteSqlCommand(sqlQuery.ToString());

                        // Advancing by the batch's actual count lets the last, shorter batch end
                        // the loop.
                        deletedUsers += batchOfUsersToDelete.Count;
                    }
                    while (deletedUsers < usersToDelete.Count);
            }
        }

        /// <summary>
        /// Loads every user with Account and Domain in one query. When asked, it also loads the
        /// whole PhysicalIdentifiers and UserSelectableAccounts tables and attaches the grouped
        /// rows to the users in memory.
        /// </summary>
        public IEnumerable<User> RetrieveAll(bool includePhysicalIdentifiers = false, bool includeSelectableAccounts = false)
        {
            var allUsers = DBContext.Users
                    .Include(u => u.Account)
                    .Include(u => u.Domain)
                    .ToList();
            if (includePhysicalIdentifiers)
            {
                // ToList runs the query before GroupBy, so the grouping happens in memory. Each
                // group key is the owner's UserID.
                var groupedPhysicalIdentifiers = DBContext.PhysicalIdentifiers
                                                .Include(u => u.Owner)
                                                .ToList()
                                                .GroupBy(p => p.OwnerID);
                foreach (var userPhysicalIdentifiers in groupedPhysicalIdentifiers)
                {
                    // First expects every owner ID to name a loaded user and reads Credential on
                    // that user. Users without identifiers keep whatever PhysicalIdentifiers value
                    // they already had.
                    allUsers.First(u => u.UserID == userPhysicalIdentifiers.Key).Credential.PhysicalIdentifiers = userPhysicalIdentifiers.ToList();
                }
            }
            if (includeSelectableAccounts)
            {
                var groupedSelectableAccounts = DBContext.UserSelectableAccounts
                                                .Include(p => p.Account)
                                                .Include(p => p.User)
                                                .Select(uAcc => uAcc)
                                                .ToList()
                                                .GroupBy(p => p.UserID);
                foreach (var userSelectableAccount in groupedSelectableAccounts)
                {
                    // Only the Account side of each link row is kept, so SelectableAccounts
                    // becomes a plain list of accounts.
                    allUsers.First(u => u.UserID == userSelectableAccount.Key).SelectableAccounts = userSelectableAccount.Select(a => a.Account).ToList();
                }
            }
            return allUsers;
        }

        /// <summary>
        /// Walks the key list in batches and adds the matching users to one result list. The
        /// optional identifier and selectable-account loads are filtered to the same batch keys.
        /// </summary>
        public IEnumerable<User> RetrieveManyByPrimaryKeyDC(List<int> primaryKeyDCsToRetrieve, bool includePhysicalIdentifiers = false, bool includeSelectableAccounts = false)
        {
            var batchSize = DatabaseQuerySettingsRepositoryService.GetIn_SqlOperationBatchSize(_parametersRepository);
            var usersToRetrieve = new List<User>();
            int retrievedUsers = 0;
            // The do-while runs at least once, so an empty key list still sends one query. That
            // query matches only users whose PrimaryKeyDC is 0.
            do
            {
                var batchToRetrieve = primaryKeyDCsToRetrieve.Skip(retrievedUsers).Take(batchSize).ToList();
                // Contains over the local batch list is turned by Entity Framework into an IN list
                // in the generated SQL.
                var usersInBatch = DBContext.Users
                    .Include(u => u.Account)
                    .Include(u => u.Domain)
                    .Where(u => batchToRetrieve.Contains(u.PrimaryKeyDC) || u.PrimaryKeyDC == 0)
                    .ToList();
                retrievedUsers += batchToRetrieve.Count;
                usersToRetrieve.AddRange(usersInBatch);
                if (includePhysicalIdentifiers)
                {
                    var groupedPhysicalIdentifiers = DBContext.PhysicalIdentifiers
                                                    .Include(p => p.Owner)
                                                    .Where(pid => batchToRetrieve.Contains(pid.Owner.PrimaryKeyDC))
                                                    .ToList()
                                                    .GroupBy(p => p.OwnerID);
                    foreach (var userPhysicalIdentifiers in groupedPhysicalIdentifiers)
                    {
                        // The owner is looked up in the whole accumulated list, not only in this
                        // batch. The query filter already limits the owners to this batch's keys.
                        usersToRetrieve.First(u => u.UserID == userPhysicalIdentifiers.Key).Credential.PhysicalIdentifiers = userPhysicalIdentifiers.ToList();
                    }
                }
                if (includeSelectableAccounts)
                {
                    var groupedSelectableAccounts = DBContext.UserSelectableAccounts
                                                    .Include(p => p.Account)
                                                    .Include(p => p.User)
                                                    .Where(uAcc => batchToRetrieve.Contains(uAcc.User.PrimaryKeyDC))
                                                    .ToList()
                                                    .GroupBy(p => p.UserID);
                    foreach (var userSelectableAccount in groupedSelectableAccounts)
                    {
                        // As in RetrieveAll, only the Account of each link is stored on the user.
                        usersToRetrieve.First(u => u.UserID == userSelectableAccount.Key).SelectableAccounts = userSelectableAccount.Select(a => a.Account).ToList();
                    }
                }
            }
            while (retrievedUsers < primaryKeyDCsToRetrieve.Count);
            return usersToRetrieve;
        }

        /// <summary>
        /// An empty list does nothing. SQL Server Compact connections go to UpdateBulkSqlCe, and
        /// other connections go to the batch update below.
        /// </summary>
        public void UpdateBulk(List<User> usersToUpdate)
        {
            if (usersToUpdate.Any())
            {
                if (DBContext.Database.Connection is System.Data.SqlServerCe.SqlCeConnection)
                {
                    UpdateBulkSqlCe(usersToUpdate);
                }
                else
                {
                    // Only the listed properties are written. These include members of the nested
                    // ReleaserStorageQuota and Credential objects, as well as the key and foreign
                    // key columns.
                    EFBatchOperation.For(DBContext, DBContext.Users)
                        .UpdateAll(usersToUpdate,
                        spec => spec.ColumnsToUpdate(user => user.FullName, user => user.Email, user => user.ReleaserStorageQuota.Enabled, user => user.ReleaserStorageQuota.Value, user => user.Credential.Password, user => user.Credential.PinCode, user => user.Credential.SecurePinCode, user => user.PrimaryKeyDC, user => user.DomainID, user => user.AccountID));
                }
            }
        }

        /// <summary>
        /// Sends one parameterised UPDATE per user, keyed on UserID, so the number of round trips
        /// equals the list length. Every column in the SET clause is overwritten from the entity.
        /// </summary>
        private void UpdateBulkSqlCe(List<User> usersToUpdate)
        {
            foreach (var user in usersToUpdate)
            {
                var query = "UPDATE Users SET LogonName=@logonName, PrimaryKeyDC=@primaryKeyDC, Email=@email, FullName=@fullName, DomainID=@domainID, AccountID=@accountID, Password=@password, PinCode=@pinCode, SecurePinCode=@securePinCode, ReleaserStorageQuotaEnabled=@releaserStorageQuotaEnabled, ReleaserStorageQuotaValue=@releaserStorageQuotaValue " +
                     " WHERE UserID = @userID";

                var primaryKeyDCparam = new System.Data.SqlServerCe.SqlCeParameter("@primaryKeyDC", System.Data.SqlDbType.Int);
                var logonNameparam = new System.Data.SqlServerCe.SqlCeParameter("@logonName", System.Data.SqlDbType.NVarChar);
                var emailparam = new System.Data.SqlServerCe.SqlCeParameter("@email", System.Data.SqlDbType.NVarChar);
                var fullNameparam = new System.Data.SqlServerCe.SqlCeParameter("@fullName", System.Data.SqlDbType.NVarChar);
                var passwordparam = new System.Data.SqlServerCe.SqlCeParameter("@password", System.Data.SqlDbType.NVarChar);
                var pinCodeparam = new System.Data.SqlServerCe.SqlCeParameter("@pinCode", System.Data.SqlDbType.NVarChar);
                var securePinCodeparam = new System.Data.SqlServerCe.SqlCeParameter("@securePinCode", System.Data.SqlDbType.NVarChar);
                var domainIDparam = new System.Data.SqlServerCe.SqlCeParameter("@domainID", System.Data.SqlDbType.Int);
                var accountIDparam = new System.Data.SqlServerCe.SqlCeParameter("@accountID", System.Data.SqlDbType.Int);
                var releaserStorageQuotaEnabledparam = new System.Data.SqlServerCe.SqlCeParameter("@releaserStorageQuotaEnabled", System.Data.SqlDbType.Bit);
                var releaserStorageQuotaValueparam = new System.Data.SqlServerCe.SqlCeParameter("@releaserStorageQuotaValue", System.Data.SqlDbType.BigInt);
                var userIDparam = new System.Data.SqlServerCe.SqlCeParameter("@userID", System.Data.SqlDbType.Int);

                userIDparam.Value = user.UserID;
                domainIDparam.Value = user.DomainID;
                primaryKeyDCparam.Value = user.PrimaryKeyDC;
                logonNameparam.Value = user.LogonName;
                // Null and empty strings both become NULL, so an Email of "" is stored as NULL,
                // not as an empty string.
                emailparam.Value = !string.IsNullOrEmpty(user.Email) ? user.Email : ((object)DBNull.Value);
                fullNameparam.Value = user.FullName;

                // Only a null AccountID becomes NULL. Any other value, including 0, is written as
                // it is.
                if (user.AccountID != null)
                {
                    accountIDparam.Value = user.AccountID;
                }
                else
                {
                    accountIDparam.Value = DBNull.Value;
                }

                // A missing Credential clears all three credential columns. A present Credential
                // still turns each empty value into NULL.
                if (user.Credential != null)
                {
                    passwordparam.Value = !string.IsNullOrEmpty(user.Credential.Password) ? user.Credential.Password : (object)DBNull.Value;
                    pinCodeparam.Value = !string.IsNullOrEmpty(user.Credential.PinCode) ? user.Credential.PinCode : (object)DBNull.Value;
                    securePinCodeparam.Value = !string.IsNullOrEmpty(user.Credential.SecurePinCode) ? user.Credential.SecurePinCode : (object)DBNull.Value;
                }
                else
                {
                    passwordparam.Value = DBNull.Value;
                    pinCodeparam.Value = DBNull.Value;
                    securePinCodeparam.Value = DBNull.Value;
                }

                // A missing quota writes NULL to both quota columns. A present quota writes
                // Enabled and Value as they are.
                if (user.ReleaserStorageQuota != null)
                {
                    releaserStorageQuotaEnabledparam.Value = user.ReleaserStorageQuota.Enabled;
                    releaserStorageQuotaValueparam.Value = user.ReleaserStorageQuota.Value;
                }
                else
                {
                    releaserStorageQuotaEnabledparam.Value = DBNull.Value;
                    releaserStorageQuotaValueparam.Value = DBNull.Value;
                }

                // Each statement runs immediately, outside the context's change tracking.
                DBContext.Database.ExecuteSqlCommand(query,
                    primaryKeyDCparam, logonNameparam, accountIDparam, emailparam, fullNameparam, passwordparam, pinCodeparam, securePinCodeparam, domainIDparam, releaserStorageQuotaEnabledparam, userIDparam, releaserStorageQuotaValueparam);
            }
        }

        /// <summary>
        /// Returns a deferred query that runs only when the caller enumerates it. It uses the
        /// context that was ambient when this method was called.
        /// </summary>
        public IEnumerable<User> RetrieveByDomainName(string domainName)
        {
            return DBContext.Users
                    .Include(u => u.Account)
                    .Include(u => u.Domain)
                    .Where(u => u.Domain.Name.Equals(domainName, StringComparison.InvariantCultureIgnoreCase));
        }

        public IEnumerable<User> RetrieveByLogonNameOrFullNameContains(string partOfName)
        {
            // Both sides are lower-cased so the substring match ignores case. FullName is checked
            // for null first, so users without a full name can still match on LogonName alone.
            return DBContext.Users
                .Include(u => u.Account)
                .Include(u => u.Domain)
                .Where(u => (u.LogonName.ToLower().Contains(partOfName.ToLower())) || ((u.FullName != null) && (u.FullName.ToLower().Contains(partOfName.ToLower()))));
        }

        public IEnumerable<User> RetrieveByLogonNameOrFullNameContainsAndDomain(string partOfName, string domainName)
        {
            // A user must be in the named domain, compared ignoring case, and must also match the
            // name fragment by the same rule as RetrieveByLogonNameOrFullNameContains.
            return DBContext.Users
                .Include(u => u.Account)
                .Include(u => u.Domain)
                .Where(u => (u.Domain.Name.Equals(domainName, StringComparison.InvariantCultureIgnoreCase)) && ((u.LogonName.ToLower().Contains(partOfName.ToLower())) || ((u.FullName != null) && (u.FullName.ToLower().Contains(partOfName.ToLower())))));
        }

        /// <summary>
        /// FirstOrDefault returns null when no user has this key. If several users match, no order
        /// is given, so which one comes back is not fixed.
        /// </summary>
        public User RetrieveByPrimaryKeyDC(int primaryKeyDC)
        {
            return DBContext.Users
                .Include(u => u.Account)
                .Include(u => u.Domain)
                .FirstOrDefault(u => (u.PrimaryKeyDC == primaryKeyDC));
        }

        public User RetrieveByMail(string userMail)
        {
            // Null, empty or whitespace input returns null without sending a query.
            if (string.IsNullOrWhiteSpace(userMail))
                return null;

            return DBContext.Users
                .Include(u => u.Account)
                .Include(u => u.Domain)
                .FirstOrDefault(u => userMail.Equals(u.Email, StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// Returns null when no user has this logon name, compared ignoring case. It does not
        /// filter by domain.
        /// </summary>
        public User RetrieveByLogonName(string logonName)
        {
            return DBContext.Users
                .Include(u => u.Account)
                .Include(u => u.Domain)
                .FirstOrDefault(u => u.LogonName.Equals(logonName, StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// Both the logon name and the domain name must match, each compared ignoring case.
        /// </summary>
        public User RetrieveByLogonNameAndDomain(string logonName, string domainName)
        {
            return DBContext.Users
                .Include(u => u.Account)
                .Include(u => u.Domain)
                .FirstOrDefault(u => (u.LogonName.Equals(logonName, StringComparison.InvariantCultureIgnoreCase)) && (u.Domain.Name.Equals(domainName, StringComparison.InvariantCultureIgnoreCase)));
        }

        /// <summary>
        /// A blank PIN returns null without a query. Otherwise it returns the first user whose
        /// Credential.PinCode matches, ignoring case.
        /// </summary>
        public User RetrieveByPin(string pinCode)
        {
            if (string.IsNullOrWhiteSpace(pinCode))
                return null;

            return DBContext.Users
                .Include(u => u.Account)
                .Include(u => u.Domain)
                .FirstOrDefault(u => pinCode.Equals(u.Credential.PinCode, StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// Removes every Users row with one raw statement. Entities already tracked by the context
        /// are not updated.
        /// </summary>
        public void DeleteAll()
        {
            DBContext.Database.ExecuteSqlCommand("DELETE FROM Users");
        }

        /// <summary>
        /// Only marks the user as Added in the context. The row reaches the database when that
        /// context is saved.
        /// </summary>
        public void Add(User user)
        {
            DBContext.Users.Add(user);
        }

        /// <summary>
        /// Loads every user with Domain, then loads all physical identifiers, attaches each owner's
        /// group, and keeps only users that have at least one identifier.
        /// </summary>
        public IEnumerable<User> RetrieveUsersWithPhysicalIdentifiers()
        {
            var allUsers = DBContext.Users
                .Include(u => u.Domain)
                .ToList();
            var groupedPhysicalIdentifiers = DBContext.PhysicalIdentifiers
                                            .Include(p => p.Owner)
                                            .Select(pid => pid)
                                            .ToList()
                                            .GroupBy(p => p.OwnerID);
            foreach (var userPhysicalIdentifiers in groupedPhysicalIdentifiers)
            {
                // Uses the same in-memory grouping as RetrieveAll, so every owner ID must name a
                // loaded user.
                allUsers.First(u => u.UserID == userPhysicalIdentifiers.Key).Credential.PhysicalIdentifiers = userPhysicalIdentifiers.ToList();
            }
            // Reads Credential.PhysicalIdentifiers on every user, including users that received no
            // group above. Each user therefore needs a non-null Credential and collection here.
            return allUsers.FindAll(u => u.Credential.PhysicalIdentifiers.Any());
        }
    }
}
