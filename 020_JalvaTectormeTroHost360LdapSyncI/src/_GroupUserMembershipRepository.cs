/*
 * Reads, bulk-inserts and bulk-deletes group-user membership rows in the cache database, using
 * whichever LdapSyncCacheContext the ambient locator returns at the time of each call. Inserts
 * branch on the connection type: SQL CE connections get a DataTable passed to SqlCeBulkUtilities,
 * and other connections use EFBatchOperation. Deletes build raw DELETE ... IN statements one chunk
 * of IDs at a time and run them at once. Both reads eagerly load the user, the user's domain and
 * the group.
 */
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Entities;
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Interfaces.Repositories;
using JalvaTec.tormeTro.Host._360.LdapSync.Infra.Data.EF.Common;
using JalvaTec.tormeTro.Host.Infra.EFManager;
using ndd.EntityFramework.Extensions;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.SqlServerCe;
using System.Linq;
using System.Text;

namespace JalvaTec.tormeTro.Host._360.LdapSync.Infra.Data.EF
{
    public class GroupUserMembershipRepository : IGroupUserMembershipRepository
    {
        private readonly IAmbientDbContextLocator _ambientDbContextLocator;
        /// <summary>
        /// Each access asks the locator again, so the repository keeps no context of its own and
        /// follows the ambient scope of the caller.
        /// </summary>
        private LdapSyncCacheContext DBContext
        {
            get { return _ambientDbContextLocator.Get<LdapSyncCacheContext>(); }
        }

        public GroupUserMembershipRepository(
            IAmbientDbContextLocator ambientDbContextLocator)
        {
            this._ambientDbContextLocator = ambientDbContextLocator;
        }

        public void AddBulk(List<GroupUserMembership> groupUserMembershipsToAdd, int? batchSize = null)
        {
            // On the SQL CE path batchSize is not passed on, so the whole list goes to the utility
            // in one call.
            if (DBContext.Database.Connection is SqlCeConnection)
                this.AddBulkSqlCe(groupUserMembershipsToAdd);
            else
                EFBatchOperation.For(DBContext, DBContext.GroupUserMemberships).InsertAll(groupUserMembershipsToAdd, batchSize: batchSize);
        }

        public void RemoveBulk(List<GroupUserMembership> groupUserMembershipsToRemove, int batchSize)
        {
            // With an empty list no statement is built. Building one would leave "IN )" after the
            // trailing-character removal below strips the opening parenthesis.
            if (groupUserMembershipsToRemove.Any())
            {
                int index = 0;

                do
                {
                    // batchSize must be positive so each chunk holds at least one ID. For 2500
                    // items and a batchSize of 1000, the chunks start at index 0, 1000 and 2000
                    // and hold 1000, 1000 and 500 IDs, and the loop stops when index reaches 2500.
                    var groupUserMembershipsChunk = groupUserMembershipsToRemove.Skip(index).Take(batchSize).ToList();

                    StringBuilder deleteSql = new StringBuilder();

                    deleteSql.Append("DELETE FROM GroupUserMemberships WHERE GroupUserMembershipID IN (");

                    foreach (var item in groupUserMembershipsChunk)
                        deleteSql.Append(item.GroupUserMembershipID.ToString() + ",");

                    // Drops the trailing comma, so IDs 4 and 7 give "IN (4,7)".
                    deleteSql.Remove(deleteSql.Length - 1, 1);

                    deleteSql.Append(")");

                    // ExecuteSqlCommand runs immediately against the database, outside the change
                    // tracker and any later SaveChanges.
                    DBContext.Database.ExecuteSqlCommand(deleteSql.ToString());

                    index += groupUserMembershipsChunk.Count;
                }
                while (index < groupUserMembershipsToRemove.Count);
            }
        }

        public List<GroupUserMembership> RetrieveAll()
        {
            return DBContext.GroupUserMemberships
                .Include(gm => gm.User)
                .Include(gm => gm.User.Domain)
                .Include(gm => gm.Group)
                .ToList();
        }

        /// <summary>
        /// Filters on the user's DomainID, so memberships are chosen by the domain of their user,
        /// not of their group.
        /// </summary>
        public List<GroupUserMembership> RetrieveAll(int domainID)
        {
            return DBContext.GroupUserMemberships
                .Include(gm => gm.User)
                .Include(gm => gm.User.Domain)
                .Include(gm => gm.Group)
                .Where(groupMembership => groupMembership.User.DomainID == domainID)
                .ToList();
        }

        /// <summary>
        /// Only GroupID and UserID are copied into the table. GroupUserMembershipID is not among
        /// the columns.
        /// </summary>
        private void AddBulkSqlCe(List<GroupUserMembership> groupUserMembershipsToAdd)
        {
            #region Create DataTable

            DataTable groupsDataTable = new System.Data.DataTable();
            groupsDataTable.Columns.Add(new DataColumn("GroupID", typeof(int)));
            groupsDataTable.Columns.Add(new DataColumn("UserID", typeof(int)));
            
            foreach (var item in groupUserMembershipsToAdd)
            {
                DataRow dr = groupsDataTable.NewRow();
                
                dr["GroupID"] = item.GroupID;
                dr["UserID"] = item.UserID;
                
                groupsDataTable.Rows.Add(dr);
            }
            #endregion

            SqlCeBulkUtilities.AddBulk(DBContext.Database.Connection.ConnectionString, groupsDataTable, "GroupUserMemberships");
        }
    }
}
