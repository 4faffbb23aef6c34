/*
 * Persists scan flow members, which are either user members or user group members, through an
 * ambient Entity Framework context resolved on each access. Bulk insert picks its path from the
 * connection type: SQL Server CE gets a hand-built DataTable passed to a bulk utility, and other
 * databases get EF batch inserts split by subtype. Keyed lookups and bulk deletes split their
 * input into batches sized by a value read through the parameters repository, so each IN list
 * stays bounded. Retrieval runs one query per subtype and concatenates the results, with user
 * members before group members.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Collections.Generic;
using System.Data.Entity;

using JalvaTec.tormeTro.Host._360.Domain;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule;
using JalvaTec.tormeTro.Host._360.Domain.ParametersModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserGroupsModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowMembersModule;

using ndd.EntityFramework.Extensions;

using JalvaTec.tormeTro.Host.Infra.EFManager;

using JalvaTec.tormeTro.Host.Domain;
using JalvaTec.tormeTro.Host._360.Infra.Data.EF.Common;
using System.Data.SqlServerCe;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF
{

    public class ScanFlowMembersRepository : IScanFlowMembersRepository
    {

        private readonly IAmbientDbContextLocator _ambientDbContextLocator;
        /// <summary>
        /// Used only to read the IN-list batch size for the batched lookup and delete.
        /// </summary>
        private readonly IParametersRepository _parametersRepository;

        /// <summary>
        /// Resolved on every access, so each call works in whatever context is ambient at that
        /// moment.
        /// </summary>
        private Host360Context DBContext
        {
            get
            {
                return _ambientDbContextLocator.Get<Host360Context>();
            }
        }

        public ScanFlowMembersRepository(IAmbientDbContextLocator ambientDbContextLocator, IParametersRepository parametersRepository)
        {
            _ambientDbContextLocator = ambientDbContextLocator;
            _parametersRepository = parametersRepository;
        }

        public void AddBulk(List<ScanFlowMember> scanFlowMembersToAdd)
        {
            if (scanFlowMembersToAdd.Any())
            {
                // Only SQL Server CE connections take the DataTable path; any other provider uses
                // the EF batch insert.
                if (DBContext.Database.Connection is SqlCeConnection)
                {
                    AddBulkSqlCe(scanFlowMembersToAdd);
                }
                else
                {
                    AddBulkSqlServer(scanFlowMembersToAdd);
                }
            }
        }
        public IEnumerable<ScanFlowMember> RetrieveManyByPrimaryKeyDC(List<int> primaryKeyDCsToRetrieve)
        {
            // Each pass takes the next batch and advances skip by its count, so 250 keys with a
            // batch size of 100 are fetched as 100, 100 and 50, with skip going 0, 100, 200, 250;
            // skip only advances when the batch size is positive.
            var ins_SqlOperationBatchSize = RepositoryServices.DatabaseQuerySettingsRepositoryService.GetIn_SqlOperationBatchSize(_parametersRepository);
            var result = new List<ScanFlowMember>();
            var skip = 0;
            // The do-while runs once even for an empty list; the empty batch matches nothing and
            // the loop exits with skip at 0.
            do
            {
                var batchToRetrieve = primaryKeyDCsToRetrieve.Skip(skip).Take(ins_SqlOperationBatchSize).ToList();

                var scanFlowMembers = new List<ScanFlowMember>();

                // Each subtype is queried separately so each can eager-load its own navigation,
                // User or UserGroup, along with ScanFlow.
                scanFlowMembers.AddRange(this.DBContext.ScanFlowMembers.OfType<UserScanFlowMember>().Include(sm => sm.User).Include(sm => sm.ScanFlow)
                    .Where(pm => batchToRetrieve.Contains(pm.PrimaryKeyDC)));

                scanFlowMembers.AddRange(this.DBContext.ScanFlowMembers.OfType<UserGroupScanFlowMember>().Include(sm => sm.UserGroup).Include(sm => sm.ScanFlow)
                    .Where(pm => batchToRetrieve.Contains(pm.PrimaryKeyDC)));

                skip += batchToRetrieve.Count;

                result.AddRange(scanFlowMembers);
            }
            while (skip < primaryKeyDCsToRetrieve.Count);

            return result;
        }
        public void DeleteAll()
        {
            // Raw SQL runs at once against the database, outside the change tracker, so members
            // already loaded in the context are not marked deleted.
            DBContext.Database.ExecuteSqlCommand("DELETE FROM ScanFlowMembers");
        }

        public void DeleteBulk(List<ScanFlowMember> scanFlowMembersToDelete)
        {
            if (scanFlowMembersToDelete.Any())
            {
                var ins_SqlOperationBatchSize = RepositoryServices.DatabaseQuerySettingsRepositoryService.GetIn_SqlOperationBatchSize(_parametersRepository);
                var skip = 0;
                do
                {
                    // Batched like the keyed lookup, one DELETE per batch; IDs 4, 7 and 9 in one
                    // batch give DELETE FROM ScanFlowMembers WHERE ScanFlowMemberID IN (4,7,9).
                    var batchToDelete = scanFlowMembersToDelete.Skip(skip).Take(ins_SqlOperationBatchSize).ToList();

                    var delete = new StringBuilder();
                    delete.Append("DELETE FROM ScanFlowMembers WHERE ScanFlowMemberID IN (");
                    delete.Append(string.Join(",", batchToDelete.Select(sm => sm.ScanFlowMemberID)));
                    delete.Append(")");

                    DBContext.Database.ExecuteSqlCommand(delete.ToString());

                    skip += batchToDelete.Count;
                }
                while (skip < scanFlowMembersToDelete.Count());
            }
        }
        private void AddBulkSqlServer(List<ScanFlowMember> scanFlowMembersToAdd)
        {
            // Exact type comparison, so a member whose runtime type is neither of these two
            // classes lands in neither list and is not inserted.
            var userGroupMembersToAdd = scanFlowMembersToAdd.Where(pm => pm.GetType().Equals(typeof(UserGroupScanFlowMember))).Cast<UserGroupScanFlowMember>();
            var userMembersToAdd = scanFlowMembersToAdd.Where(pm => pm.GetType().Equals(typeof(UserScanFlowMember))).Cast<UserScanFlowMember>();

            // Both sequences are lazy, so Any and InsertAll each enumerate the input again; group
            // members are inserted before user members.
            if (userGroupMembersToAdd.Any())
            {
                EFBatchOperation.For(DBContext, DBContext.ScanFlowMembers).InsertAll(userGroupMembersToAdd);
            }

            if (userMembersToAdd.Any())
            {
                EFBatchOperation.For(DBContext, DBContext.ScanFlowMembers).InsertAll(userMembersToAdd);
            }
        }
        private void AddBulkSqlCe(List<ScanFlowMember> scanFlowMembersToAdd)
        {
            var dataTable = new DataTable();
            // Columns are named for the ScanFlowMembers table the bulk utility writes to;
            // MemberType holds the subtype name for each row.
            dataTable.Columns.Add(new DataColumn("ScanFlowPrimarykeyDC", typeof(int)));
            dataTable.Columns.Add(new DataColumn("ScanFlowID", typeof(int)));
            dataTable.Columns.Add(new DataColumn("PrimaryKeyDC", typeof(int)));
            dataTable.Columns.Add(new DataColumn("UserGroupID", typeof(int)));
            dataTable.Columns.Add(new DataColumn("UserID", typeof(int)));
            dataTable.Columns.Add(new DataColumn("MemberType", typeof(string)));

            foreach (var scanFlowMember in scanFlowMembersToAdd)
            {
                var row = dataTable.NewRow();
                row["ScanFlowPrimarykeyDC"] = scanFlowMember.ScanFlowPrimarykeyDC;
                row["ScanFlowID"] = scanFlowMember.ScanFlowID;
                row["PrimaryKeyDC"] = scanFlowMember.PrimaryKeyDC;

                // A member sets either UserID or UserGroupID; the other column keeps the DBNull a
                // new DataRow starts with.
                var userScanFlowMember = scanFlowMember as UserScanFlowMember;
                if (userScanFlowMember != null)
                {
                    row["UserID"] = userScanFlowMember.UserID;
                    row["MemberType"] = "UserScanFlowMember";
                }

                var userGroupScanFlowMember = scanFlowMember as UserGroupScanFlowMember;
                if (userGroupScanFlowMember != null)
                {
                    row["UserGroupID"] = userGroupScanFlowMember.UserGroupID;
                    row["MemberType"] = "UserGroupScanFlowMember";
                }

                row["UserID"] = row["UserID"] ?? DBNull.Value;
                row["UserGroupID"] = row["UserGroupID"] ?? DBNull.Value;


                dataTable.Rows.Add(row);
            }

            SqlCeBulkUtilities.AddBulk(DBContext.Database.Connection.ConnectionString, dataTable, "ScanFlowMembers");
        }

        public List<ScanFlowMember> RetrieveAll()
        {
            var result = new List<ScanFlowMember>();

            // Two queries, one per subtype, each eager-loading its member target and ScanFlow;
            // user members come first in the result.
            result.AddRange(DBContext.ScanFlowMembers.OfType<UserScanFlowMember>().Include(pm => pm.User).Include(pm => pm.ScanFlow));
            result.AddRange(DBContext.ScanFlowMembers.OfType<UserGroupScanFlowMember>().Include(pm => pm.UserGroup).Include(pm => pm.ScanFlow));

            return result;
        }

        public IEnumerable<ScanFlowMember> RetrieveManyByUserID(int userID)
        {
            // Returns an unexecuted query with no includes; it runs when the caller enumerates it,
            // and only user members can match.
            return DBContext.ScanFlowMembers.OfType<UserScanFlowMember>().Where(pm => pm.UserID == userID);
        }

        public IEnumerable<ScanFlowMember> RetrieveManyByUserGroupIDs(List<int> userGroupIDList)
        {
            // Filters through the UserGroup navigation's key rather than a foreign key column and
            // eager-loads that group; the query is deferred until enumerated.
            return DBContext.ScanFlowMembers.OfType<UserGroupScanFlowMember>().Include(pm => pm.UserGroup).Where(pm => userGroupIDList.Contains(pm.UserGroup.UserGroupID));
        }
    }
}
