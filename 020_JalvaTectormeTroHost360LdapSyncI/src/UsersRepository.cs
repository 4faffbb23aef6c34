/*
 * Stores and reads User rows in the sync cache database through whatever LdapSyncCacheContext the
 * ambient locator returns at that moment. Bulk add and update first check the connection type: on
 * SQL Server Compact they fall back to one UPDATE per user or a DataTable handed to a bulk helper,
 * and on other connections they use EFBatchOperation. Removal writes raw DELETE statements over
 * batches of IDs, or over a whole domain. The last issued user ID is kept as a parameter through
 * the parameters repository.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.SqlServerCe;
using System.Linq;
using System.Text;
using ndd.EntityFramework.Extensions;
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Entities;
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Interfaces.Repositories;
using JalvaTec.tormeTro.Host._360.LdapSync.Infra.Data.EF.Common;
using JalvaTec.tormeTro.Host.Infra.EFManager;

namespace JalvaTec.tormeTro.Host._360.LdapSync.Infra.Data.EF
{
    public class UsersRepository : IUsersRepository, ICodeGeneratedIDEntity<int>
    {
        /// <summary>
        /// The context is looked up on every access rather than held, so each call only works
        /// inside a scope where the locator can supply an LdapSyncCacheContext.
        /// </summary>
        private LdapSyncCacheContext DBContext
        {
            get { return _ambientDbContextLocator.Get<LdapSyncCacheContext>(); }
        }

        private readonly IParametersRepository _parametersRepository;

        private readonly IAmbientDbContextLocator _ambientDbContextLocator;

        public UsersRepository(IAmbientDbContextLocator ambientDbContextLocator, IParametersRepository parametersRepository)
        {
            _parametersRepository = parametersRepository;
            _ambientDbContextLocator = ambientDbContextLocator;
        }

        #region IUsersRepository Members

        /// <summary>
        /// batchSize reaches EFBatchOperation only; on SQL Server Compact the whole list goes to
        /// AddBulkSqlCe at once.
        /// </summary>
        public void AddBulk(List<User> usersToAdd, int? batchSize = null)
        {
            if (DBContext.Database.Connection is SqlCeConnection)
            {
                AddBulkSqlCe(usersToAdd);
            }
            else
            {
                EFBatchOperation.For(DBContext, DBContext.Users).InsertAll(usersToAdd, null, batchSize);
            }
        }

        /// <summary>
        /// Remove vários usuários em bloco
        /// </summary>
        /// <param name="usersToRemove">Lista dos usuários a remover</param>
        /// <param name="batchSize">Tamanho do bloco que será processado no banco a cada rodada</param>
        public void RemoveBulk(List<User> usersToRemove, int batchSize)
        {
            // A do-while runs its body once before testing, so without this check an empty list
            // would still build and send a DELETE.
            if (usersToRemove.Any())
            {
                // skip counts the users already handled, and each pass takes the next batchSize of
                // them; 250 users with batchSize 100 give DELETEs of 100, 100 and 50 IDs as skip
                // goes 100, 200, 250, and the loop ends. batchSize must be at least 1 for skip to
                // advance.
                int skip = 0;

                do
                {
                    var subList = usersToRemove.Skip(skip).Take(batchSize).ToList();

                    var sb = new StringBuilder();
                    sb.Append("DELETE FROM Users WHERE UserID IN (");
                    foreach (var user in subList)
                    {
                        // Each integer ID is written straight into the SQL text, followed by a
                        // comma.
                        sb.Append(user.UserID + ",");
                    }

                    // Drops the comma after the last ID, so "IN (5,7," becomes "IN (5,7" before
                    // the closing parenthesis is added.
                    sb.Remove(sb.Length - 1, 1);
                    sb.Append(")");

                    DBContext.Database.ExecuteSqlCommand(sb.ToString());

                    skip += subList.Count;

                } while (skip < usersToRemove.Count);
            }
        }

        /// <summary>
        /// Remover todos os usuários do domínio.
        /// </summary>
        /// <param name="domainID"></param>
        public void RemoveAll(int domainID)
        {
            // The delete runs directly in the database without loading entities, so any User
            // objects the context already tracks are left as they were.
            DBContext.Database.ExecuteSqlCommand(string.Format(@"DELETE FROM Users WHERE DomainID = {0}", domainID));
        }

        public List<User> RetrieveAll()
        {
            // Include loads Domain and Account in the same query, so callers can read them without
            // further round trips.
            return DBContext.Users
                .Include(u => u.Domain)
                .Include(u => u.Account)
                .ToList();
        }

        public List<User> RetrieveAll(int domainID)
        {
            // Same as the overload above, but the DomainID filter is applied in the database
            // query.
            return DBContext.Users
                .Include(a => a.Domain)
                .Include(u => u.Account)
                .Where(user => user.DomainID == domainID)
                .ToList();
        }

        /// <summary>
        /// Altera os usuários especificados
        /// </summary>
        /// <param name="usersToUpdate">Lista de usuários a serem alterados</param>
        /// <param name="batchSize">Se preenchido, em vez de realizar um único conjunto de alterações em lote, realizará blocos parciais e sucessivos de alteração</param>
        public void UpdateBulk(List<User> usersToUpdate, int? batchSize = null)
        {
            // The SQL Server Compact path sends one UPDATE per user and ignores batchSize.
            if (DBContext.Database.Connection is SqlCeConnection)
            {
                UpdateBulkSqlCe(usersToUpdate);
            }
            else
            {
                EFBatchOperation.For(DBContext, DBContext.Users).UpdateAll(usersToUpdate, spec =>
                {
                    // Only these columns are written, with UserID matching the rows; DomainID is
                    // not in the list, so this call never moves a user to another domain.
                    spec.ColumnsToUpdate(user => user.Logon,
                        user => user.FullName,
                        user => user.Pin,
                        user => user.SecurePin,
                        user => user.Email,
                        user => user.PhysicalIdentifier,
                        user => user.AccountID);
                }, null, batchSize);
            }
        }

        #endregion

        #region ICodeGeneratedIDEntity<int> Members

        /// <summary>
        /// The counter is stored in the parameter named by ParameterType.UsersLastID, and
        /// IDController reads it and writes it back.
        /// </summary>
        public int GetLastID()
        {
            return IDController.GetLastID<int>(_parametersRepository, Domain.Entities.ParameterType.UsersLastID);
        }

        public void SetLastID(int lastIDValue)
        {
            IDController.SetLastID<int>(_parametersRepository, Domain.Entities.ParameterType.UsersLastID, lastIDValue);
        }

        #endregion

        /// <summary>
        /// The statement text stays the same for each user and only the parameter values change.
        /// Optional fields that are null are sent as DBNull.Value, because a parameter whose Value
        /// is null is not passed as SQL NULL. Logon and FullName are assigned without that check.
        /// </summary>
        private void UpdateBulkSqlCe(List<User> usersToUpdate)
        {
            foreach (var user in usersToUpdate)
            {
                string sql = "UPDATE Users SET Logon=@logon, FullName=@fullName, Email=@email, Pin=@pin, SecurePin=@securePin, PhysicalIdentifier=@physicalIdentifier, AccountID=@accountID WHERE UserID = @userID";

                var logon = new SqlCeParameter("@logon", SqlDbType.NVarChar);
                var fullName = new SqlCeParameter("@fullName", SqlDbType.NVarChar);
                var email = new SqlCeParameter("@email", SqlDbType.NVarChar);
                var pin = new SqlCeParameter("@pin", SqlDbType.NVarChar);
                var securePin = new SqlCeParameter("@securePin", SqlDbType.NVarChar);
                var physicalIdentifier = new SqlCeParameter("@physicalIdentifier", SqlDbType.NVarChar);
                var accountID = new SqlCeParameter("@accountID", SqlDbType.Int);
                var userID = new SqlCeParameter("@userID", SqlDbType.Int);

                logon.Value = user.Logon;
                fullName.Value = user.FullName;
                if (user.Email != null) email.Value = user.Email; else email.Value = DBNull.Value;
                if (user.Pin != null) pin.Value = user.Pin; else pin.Value = DBNull.Value;
                if (user.SecurePin != null) securePin.Value = user.SecurePin; else securePin.Value = DBNull.Value;
                if (user.PhysicalIdentifier != null) physicalIdentifier.Value = user.PhysicalIdentifier; else physicalIdentifier.Value = DBNull.Value;
                // AccountID is nullable, so a user with no account gets NULL here and loses any
                // earlier account link.
                if (user.AccountID != null) accountID.Value = user.AccountID; else accountID.Value = DBNull.Value;
                userID.Value = user.UserID;

                DBContext.Database.ExecuteSqlCommand(sql, logon, fullName, email, pin, securePin, physicalIdentifier, accountID, userID);
            }
        }

        /// <summary>
        /// Builds an in-memory table whose column names match the Users columns, adds one row per
        /// user, and passes it with the current connection string and the target table name to
        /// SqlCeBulkUtilities.
        /// </summary>
        private void AddBulkSqlCe(List<User> usersToAdd)
        {
            var usersDataTable = new DataTable();
            usersDataTable.Columns.Add(new DataColumn("UserID", typeof(int)));
            usersDataTable.Columns.Add(new DataColumn("Logon", typeof(string)));
            usersDataTable.Columns.Add(new DataColumn("FullName", typeof(string)));
            usersDataTable.Columns.Add(new DataColumn("Email", typeof(string)));
            usersDataTable.Columns.Add(new DataColumn("Pin", typeof(string)));
            usersDataTable.Columns.Add(new DataColumn("SecurePin", typeof(string)));
            usersDataTable.Columns.Add(new DataColumn("PhysicalIdentifier", typeof(string)));
            usersDataTable.Columns.Add(new DataColumn("AccountID", typeof(int)));
            usersDataTable.Columns.Add(new DataColumn("DomainID", typeof(int)));

            foreach (var user in usersToAdd)
            {
                var newRow = usersDataTable.NewRow();

                // UserID is copied from the entity, so each user must already hold its ID before
                // this call.
                newRow["UserID"] = user.UserID;
                newRow["Logon"] = user.Logon;
                newRow["FullName"] = user.FullName;
                if (user.Email != null) newRow["Email"] = user.Email; else newRow["Email"] = DBNull.Value;
                if (user.Pin != null) newRow["Pin"] = user.Pin; else newRow["Pin"] = DBNull.Value;
                if (user.SecurePin != null) newRow["SecurePin"] = user.SecurePin; else newRow["SecurePin"] = DBNull.Value;
                if (user.PhysicalIdentifier != null) newRow["PhysicalIdentifier"] = user.PhysicalIdentifier; else newRow["PhysicalIdentifier"] = DBNull.Value;
                if (user.AccountID.HasValue) newRow["AccountID"] = user.AccountID.Value; else newRow["AccountID"] = DBNull.Value;
                // DomainID is read through the Domain navigation property rather than a plain key,
                // so every user must have Domain set; a null Domain throws a
                // NullReferenceException and no rows are written.
                newRow["DomainID"] = user.Domain.DomainObjectID;
                usersDataTable.Rows.Add(newRow);
            }

            SqlCeBulkUtilities.AddBulk(DBContext.Database.Connection.ConnectionString, usersDataTable, "Users");
        }
    }
}
