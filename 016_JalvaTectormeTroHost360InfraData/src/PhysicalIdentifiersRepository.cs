/*
 * Stores, reads and removes PhysicalIdentifier rows through an Entity Framework context that the
 * ambient locator supplies on every access. Bulk inserts use EFBatchOperation unless the
 * connection is SQL Server Compact, where rows are copied into a DataTable and handed to
 * SqlCeBulkUtilities instead. Deletes by key build raw DELETE ... IN statements, split into chunks
 * whose size comes from the parameters repository. Reads eager-load each identifier's owner
 * together with the owner's domain and account. Add and Delete only change tracked entity state,
 * while the raw SQL deletes reach the database at once.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Text;

using ndd.EntityFramework.Extensions;
using JalvaTec.tormeTro.Host.Infra.EFManager;

using JalvaTec.tormeTro.Host._360.Domain.AccountsModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserDomainsModule;
using JalvaTec.tormeTro.Host._360.Domain.ParametersModule;
using JalvaTec.tormeTro.Host._360.Infra.Data.EF.Common;
using System.Data.SqlServerCe;
using JalvaTec.tormeTro.Host._360.Infra.Data.EF.RepositoryServices;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF
{
    /// <summary>
    /// Namespace: JalvaTec.tormeTro.Host._360.Infra.Data.EF
    /// Class: PhysicalIdentifiersRepository
    /// Description: This class is responsible to implements the Contract For PhysicalIdentifiersRepository
    /// </summary>
    public class PhysicalIdentifiersRepository : IPhysicalIdentifiersRepository
    {
        #region Class Variables
        /// <summary>
        /// Only the locator is kept, not a context, so each call works against whichever context is
        /// ambient when it runs.
        /// </summary>
        private readonly IAmbientDbContextLocator _ambientDbContextLocator;
        /// <summary>
        /// Used only by DeleteBulk to read the IN-clause batch size.
        /// </summary>
        private readonly IParametersRepository _parametersRepository;
        #endregion


        #region Class Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="ambientDbContextLocator">IAmbientDbContextLocator</param>
        /// <param name="parametersRepository">IParametersRepository</param>
        public PhysicalIdentifiersRepository(IAmbientDbContextLocator ambientDbContextLocator, IParametersRepository parametersRepository)
        {
            _ambientDbContextLocator = ambientDbContextLocator;
            _parametersRepository = parametersRepository;
        }
        #endregion


        #region Auxiliary Methods
        /// <summary>
        /// Object that returns the instance of the context to be operated.
        /// </summary>
        private Host360Context DBContext
        {
            // Every use of DBContext repeats this lookup, so a method that touches it several
            // times asks the locator several times.
            get { return _ambientDbContextLocator.Get<Host360Context>(); }
        }
        #endregion


        public void AddBulk(IEnumerable<PhysicalIdentifier> physicalIdentifiers)
        {
            // An empty sequence does nothing, so neither insert path receives empty input.
            if (physicalIdentifiers.Any())
            {
                // Prevent issue with SQL Server Compact Edition database respective of bulk insert using EF extension
                if (DBContext.Database.Connection is SqlCeConnection)
                {
                    // The connection type alone picks the path, so the same call works on a
                    // Compact database and on a full server database.
                    AddBulkSqlCe(physicalIdentifiers);
                }
                else
                {
                    EFBatchOperation
                       .For(DBContext, DBContext.PhysicalIdentifiers)
                       .InsertAll(physicalIdentifiers);
                }
            }
        }

        private void AddBulkSqlCe(IEnumerable<PhysicalIdentifier> physicalIdentifiers)
        {
            // Add every object on DataTable
            DataTable sqlbulk = new DataTable();
            // The column names match the entity properties copied in the loop below, and the
            // target table name is passed with the data.
            sqlbulk.Columns.Add(new DataColumn("PhysicalIdentifierID", typeof(int)));
            sqlbulk.Columns.Add(new DataColumn("Code", typeof(string)));
            sqlbulk.Columns.Add(new DataColumn("OwnerID", typeof(int)));
            sqlbulk.Columns.Add(new DataColumn("Unsynced", typeof(bool)));

            foreach (PhysicalIdentifier physicalIdentifier in physicalIdentifiers)
            {
                DataRow row = sqlbulk.NewRow();
                row["PhysicalIdentifierID"] = physicalIdentifier.PhysicalIdentifierID;
                row["Code"] = physicalIdentifier.Code;
                row["OwnerID"] = physicalIdentifier.OwnerID;
                row["Unsynced"] = physicalIdentifier.Unsynced;
                sqlbulk.Rows.Add(row);
            }

            // Sql Bulk insert process
            SqlCeBulkUtilities.AddBulk(DBContext.Database.Connection.ConnectionString, sqlbulk, "PhysicalIdentifiers");
        }

        public void DeleteBulk(List<PhysicalIdentifier> physicalIdentifiers)
        {
            if (physicalIdentifiers.Any())
            {
                // Retrieves root element limit (in clause) for Delete operations by IN clause
                int rowsToProcess = DatabaseQuerySettingsRepositoryService
                    .GetIn_SqlOperationBatchSize(_parametersRepository);

                // The index counts rows already deleted. For example, with 250 identifiers and a
                // batch size of 100, chunks of 100, 100 and 50 are sent, the index goes to 100,
                // 200 and 250, and the loop stops.
                int index = 0;
                do
                {
                    // Skip and Take on the list take the next slice of at most rowsToProcess
                    // items, starting at the index.
                    List<PhysicalIdentifier> physicalIdentifiersChunk = physicalIdentifiers.Skip(index).Take(rowsToProcess).ToList();
                    StringBuilder sqlQue = new StringBuilder();
                    sqlQue.Append("DELETE FROM PhysicalIdentifiers WHERE PhysicalIdentifierID IN (");
                    foreach (var item in physicalIdentifiersChunk)
                    {
                        sqlQue.Append(item.PhysicalIdentifierID.ToString() + ",");
                    }
                    // Drops the trailing comma left by the loop. A chunk always has at least one
                    // item here, because the first pass is guarded by Any() and later passes run
                    // only while the index is below Count.
                    sqlQue.Remove(sqlQue.Length - 1, 1);
                    sqlQue.Append(")");
                    // Runs at once, outside the change tracker, so entities for these rows already
                    // loaded in the context stay tracked.
                    DBContext.Database.ExecuteSqlCommand(sqlQue.ToString());

                    index = index + physicalIdentifiersChunk.Count;

                } while (index < physicalIdentifiers.Count);
            }
        }

        public PhysicalIdentifier RetrieveByCode(string physicalIdentifierCode)
        {
            // FirstOrDefault returns null when no code matches. With no ordering, if several rows
            // match, which one comes back is up to the database.
            PhysicalIdentifier retrievedPhysicalIdentifier = DBContext.PhysicalIdentifiers
                .Include(p => p.Owner)
                .Include(p => p.Owner.Domain)
                .Include(p => p.Owner.Account)
                .Where(physicalIdentifier => physicalIdentifier.Code.Equals(physicalIdentifierCode, System.StringComparison.InvariantCultureIgnoreCase))
                .FirstOrDefault();

            return retrievedPhysicalIdentifier;
        }

        public PhysicalIdentifier RetrieveByUserPrimaryKeyDC(int userPrimaryKeyDC)
        {
            // The owner's PrimaryKeyDC is filtered in the database, and null comes back when no
            // owner matches.
            PhysicalIdentifier retrievedPhysicalIdentifier = DBContext.PhysicalIdentifiers
                .Include(p => p.Owner)
                .Include(p => p.Owner.Domain)
                .Include(p => p.Owner.Account)
                .Where(physicalIdentifier => physicalIdentifier.Owner.PrimaryKeyDC == userPrimaryKeyDC)
                .FirstOrDefault();

            return retrievedPhysicalIdentifier;
        }

        public IEnumerable<PhysicalIdentifier> RetrieveAll()
        {
            // Returns the query without running it, so it runs when the caller enumerates it,
            // against the context that was ambient at this call.
            var physicalIdentifiers = DBContext.PhysicalIdentifiers
                .Include(p => p.Owner)
                .Include(p => p.Owner.Domain)
                .Include(p => p.Owner.Account)
                .Select(physicalIdentifier => physicalIdentifier);

            return physicalIdentifiers;
        }

        public void DeleteByUserPrimaryKeyDC(int userPrimaryKeyDC)
        {
            // Include only affects loading; the delete below needs nothing but the IDs.
            var physicalIdentifiers = DBContext.PhysicalIdentifiers.Include(pi => (pi.Owner))
                               .Where(pi => pi.Owner.PrimaryKeyDC == userPrimaryKeyDC);

            // Any() sends one query, and the foreach sends another to read the IDs.
            if (physicalIdentifiers != null && physicalIdentifiers.Any())
            {
                StringBuilder sqlQue = new StringBuilder();
                sqlQue.Append("DELETE FROM PhysicalIdentifiers WHERE PhysicalIdentifierID IN (");
                // All matching IDs go into a single statement, with none of the chunking
                // DeleteBulk uses.
                foreach (var item in physicalIdentifiers)
                {
                    sqlQue.Append(item.PhysicalIdentifierID.ToString() + ",");
                }
                sqlQue.Remove(sqlQue.Length - 1, 1);
                sqlQue.Append(")");
                DBContext.Database.ExecuteSqlCommand(sqlQue.ToString());

            }
        }

        public void Add(PhysicalIdentifier physicalIdentifier)
        {
            // Only marks the entity as Added; the row is written when the ambient context saves
            // changes.
            DBContext.PhysicalIdentifiers.Add(physicalIdentifier);
        }

        public void DeleteAll()
        {
            // Removes every row at once, bypassing the change tracker.
            DBContext.Database.ExecuteSqlCommand("DELETE FROM PhysicalIdentifiers");
        }

        public void Delete(PhysicalIdentifier physicalIdentifier)
        {
            // Setting the state attaches a detached entity and marks it Deleted; the row goes when
            // the context saves changes.
            DBContext.Entry(physicalIdentifier).State = EntityState.Deleted;
        }
    }
}
