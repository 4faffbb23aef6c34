/*
 * Stores and loads synchronized groups in the cache database, following the same pattern as the
 * accounts repository. Bulk inserts take a SQL Server Compact DataTable path or an EF
 * batch-extension path depending on the connection. Removals run raw SQL in batches, and the last
 * assigned GroupID is kept as a parameter. Groups carry no parent link, so deletes run directly
 * with no clearing step beforehand.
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
    public class GroupsRepository : IGroupsRepository, ICodeGeneratedIDEntity<int>
    {
        private readonly IParametersRepository _parametersRepository;
        private readonly IAmbientDbContextLocator _ambientDbContextLocator;

        /// <summary>
        /// Resolved from the locator on every access, so each call uses the context of the current
        /// ambient scope.
        /// </summary>
        private LdapSyncCacheContext DBContext { get { return _ambientDbContextLocator.Get<LdapSyncCacheContext>(); } }

        public GroupsRepository(IAmbientDbContextLocator ambientDbContextLocator, IParametersRepository parametersRepository)
        {
            _ambientDbContextLocator = ambientDbContextLocator;
            _parametersRepository = parametersRepository;
        }

        /// <summary>
        /// SQL Server Compact connections go through AddBulkSqlCe; other connections use the EF
        /// batch extension, with batchSize passed through as given.
        /// </summary>
        public void AddBulk(List<Group> groupsToAdd, int? batchSize = null)
        {
            if (DBContext.Database.Connection is SqlCeConnection)
            {
                AddBulkSqlCe(groupsToAdd);

                return;
            }

            var batch = EFBatchOperation.For(DBContext, DBContext.Groups);
            batch.InsertAll(groupsToAdd, batchSize: batchSize);
        }

        public void RemoveBulk(List<Group> groupsToRemove, int batchSize)
        {
            // An empty list does nothing. Otherwise IDs go out in chunks of batchSize, so 5 groups
            // with batchSize 2 take three DELETE statements of 2, 2 and 1 IDs.
            if (groupsToRemove.Any())
            {
                int total = 0;

                do
                {
                    var deleteBatch = groupsToRemove.Skip(total).Take(batchSize).ToList();
                    
                    StringBuilder query = new StringBuilder();

                    query.Append("DELETE FROM Groups WHERE GroupID IN (");

                    foreach (var account in deleteBatch)
                    {
                        query.Append(account.GroupID.ToString() + ",");
                    }

                    // Removes the comma left after the last ID, turning 3,8, into 3,8 before the
                    // closing parenthesis is added.
                    query.Remove(query.Length - 1, 1);

                    query.Append(")");
                    
                    DBContext.Database.ExecuteSqlCommand(query.ToString());
                    

                    total += deleteBatch.Count;

                }
                while (total < groupsToRemove.Count);

            }

        }

        /// <summary>
        /// Deletes every group of the domain in a single statement, with no batching.
        /// </summary>
        public void RemoveAll(int domainID)
        {
            DBContext.Database.ExecuteSqlCommand(string.Format("DELETE FROM Groups WHERE DomainID = {0}", domainID));
        }

        public List<Group> RetrieveAll()
        {
            // Include loads each group's Domain in the same query.
            return DBContext.Groups.Include(g => g.Domain).ToList();
        }

        public List<Group> RetrieveAll(int domainID)
        {
            return DBContext.Groups.Include(a => a.Domain).Where(groupObject => groupObject.DomainID == domainID).ToList();
        }

        /// <summary>
        /// The GroupsLastID parameter holds the last assigned group ID; it is read and written
        /// through the parameters repository.
        /// </summary>
        public int GetLastID()
        {
            return IDController.GetLastID<int>(_parametersRepository, ParameterType.GroupsLastID);
        }

        public void SetLastID(int lastIDValue)
        {
            IDController.SetLastID<int>(_parametersRepository, ParameterType.GroupsLastID, lastIDValue);
        }

        /// <summary>
        /// Builds a DataTable whose three column names match the Groups table and passes it to
        /// SqlCeBulkUtilities, so none of the groups are attached to the EF context.
        /// </summary>
        private void AddBulkSqlCe(List<Group> groupsToAdd)
        {
            DataTable dt = new DataTable();

            dt.Columns.Add(new DataColumn("GroupID", typeof(int)));
            dt.Columns.Add(new DataColumn("Name", typeof(string)));
            dt.Columns.Add(new DataColumn("DomainID", typeof(int)));

            foreach (var group in groupsToAdd)
            {
                DataRow dr = dt.NewRow();

                dr["GroupID"] = group.GroupID;
                dr["Name"] = group.Name;
                // DomainID comes from the Domain navigation property, so every group must have
                // Domain set or this line throws.
                dr["DomainID"] = group.Domain.DomainObjectID;

                dt.Rows.Add(dr);
            }

            SqlCeBulkUtilities.AddBulk(DBContext.Database.Connection.ConnectionString, dt, "Groups");
        }
    }
}
