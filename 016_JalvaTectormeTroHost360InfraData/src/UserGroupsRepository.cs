/*
 * Persists user groups and their memberships through whichever database context is ambient when
 * each call runs. Inserts go through a DataTable bulk utility when the connection is SQL Server
 * Compact and through a batch-insert library otherwise; in both cases groups are written first,
 * reloaded, and only then are membership rows derived and inserted. Group and membership deletions
 * are built as raw SQL IN lists, split into chunks whose size comes from the parameters
 * repository. Reads build each group's Members list in memory from membership rows and loaded
 * users, and updates change only memberships by comparing wanted members with stored ones.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using JalvaTec.tormeTro.Host._360.Domain.ParametersModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserGroupsModule;
using JalvaTec.tormeTro.Host._360.Infra.Data.EF.RepositoryServices;
using JalvaTec.tormeTro.Host.Infra.EFManager;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF
{
    public class UserGroupsRepository : IUserGroupsRepository
    {
        readonly IAmbientDbContextLocator _ambientDbContextLocator;
        readonly IParametersRepository _parametersRepository;
        /// <summary>
        /// Evaluated on every access, so each call works against the context that is ambient at
        /// that moment and needs such a context to exist.
        /// </summary>
        Common.Host360Context DBContext { get { return _ambientDbContextLocator.Get<Common.Host360Context>(); } }

        public UserGroupsRepository(IAmbientDbContextLocator ambientDbContextLocator, IParametersRepository parametersRepository)
        {
            _ambientDbContextLocator = ambientDbContextLocator;

            _parametersRepository = parametersRepository;
        }

        /// <summary>
        /// An empty list does nothing; otherwise groups are inserted before their memberships
        /// because membership rows are built from the stored groups.
        /// </summary>
        public void AddBulk(List<UserGroup> userGroupsToAdd)
        {

            if (userGroupsToAdd.Any())
            {
                // The SQL Server Compact path does the whole insert, memberships included, and
                // returns so the batch library is not also run.
                if(DBContext.Database.Connection is System.Data.SqlServerCe.SqlCeConnection)
                {
                    AddBulkSqlCe(userGroupsToAdd);
                    return;
                }


                ndd.EntityFramework.Extensions.EFBatchOperation.For(DBContext, DBContext.UserGroups)
                                                               .InsertAll(userGroupsToAdd);
                // Keeps the stored groups whose PrimaryKeyDC appears in the input; e.g. inputs 7
                // and 9 against stored 7, 8, 9 keep 7 and 9, giving the group rows as the database
                // holds them.
                var insertedUserGroups = RetrieveAll().Where(userGroup => userGroupsToAdd.Find(g => g.PrimaryKeyDC == userGroup.PrimaryKeyDC) != null).ToList();

                var memberships = RepositoryServices.UserGroupsRepositoryService.GetUserGroupMembershipsToInsert(userGroupsToAdd, insertedUserGroups);
                AddBulkUserGroupMemberships(memberships);
            }
        }

        public void DeleteBulk(List<UserGroup> userGroupsToDelete)
        {
            if (userGroupsToDelete.Any())
            {
                // The same configured size bounds each IN list below, so a long input becomes
                // several statements.
                var group360BatchSize = RepositoryServices.DatabaseQuerySettingsRepositoryService.GetIn_SqlOperationBatchSize(_parametersRepository);

                int skip = 0;

                do
                {
                    // With 250 groups and size 100, batches are 100, 100 and 50 at skip 0, 100 and
                    // 200, and the loop stops at 250.
                    var batch = userGroupsToDelete.Skip(skip).Take(group360BatchSize).ToList();

                    var userGroupsDeleteCommand = new System.Text.StringBuilder("DELETE FROM UserGroups WHERE UserGroupID IN (");
                    var userGroupMembershipDeleteCommand = new System.Text.StringBuilder("DELETE FROM UserGroupMemberShips WHERE UserGroupID IN (");

                    foreach (var userGroupToDelete in batch)
                    {
                        userGroupsDeleteCommand.Append(userGroupToDelete.UserGroupID + ",");
                        userGroupMembershipDeleteCommand.Append(userGroupToDelete.UserGroupID + ",");
                    }

                    // Strips the comma after the last ID and closes the list, so IDs 3 and 5 give
                    // IN (3,5).
                    userGroupMembershipDeleteCommand.Remove(userGroupMembershipDeleteCommand.Length - 1, 1);
                    userGroupMembershipDeleteCommand.Append(")");

                    userGroupsDeleteCommand.Remove(userGroupsDeleteCommand.Length - 1, 1);
                    userGroupsDeleteCommand.Append(")");

                    // Memberships go first, so no membership row still points at a group when that
                    // group is deleted.
                    DBContext.Database.ExecuteSqlCommand(userGroupMembershipDeleteCommand.ToString());
                    DBContext.Database.ExecuteSqlCommand(userGroupsDeleteCommand.ToString());

                    skip = skip + batch.Count();

                } while (skip < userGroupsToDelete.Count);
            }
        }

        /// <summary>
        /// The do-while runs at least once, so an empty key list issues one query with an empty
        /// batch and returns an empty list; keys with no matching group are simply absent from the
        /// result.
        /// </summary>
        public IEnumerable<UserGroup> RetrieveManyByPrimaryKeyDC(List<int> primaryKeyDCsToRetrieve)
        {
            var group360BatchSize = RepositoryServices.DatabaseQuerySettingsRepositoryService.GetIn_SqlOperationBatchSize(_parametersRepository);

            var userGroupsRetrieved = new List<UserGroup>();

            int skip = 0;

            do
            {
                var batchToRetrieve = primaryKeyDCsToRetrieve.Skip(skip).Take(group360BatchSize).ToList();

                // Contains over the batch becomes an IN list, which the chunking keeps to the
                // configured size.
                var retrievedBatch = DBContext.UserGroups.Include(ug => ug.Domain).Where(ug => batchToRetrieve.Contains(ug.PrimaryKeyDC)).ToList();

                skip = skip + batchToRetrieve.Count();

                userGroupsRetrieved.AddRange(retrievedBatch);

            } while (skip < primaryKeyDCsToRetrieve.Count);

            return userGroupsRetrieved;
        }

        /// <summary>
        /// Loads all groups, all memberships and all users, then joins them in memory; groups and
        /// users are untracked, so changes to them are not saved by the context.
        /// </summary>
        public IEnumerable<UserGroup> RetrieveAll()
        {
            var userGroups = DBContext.UserGroups.Include(g => g.Domain).AsNoTracking().ToList();


            var userGroupMemberships = DBContext.UserGroupMemberships.ToList();

            var users = DBContext.Users.Include(g => g.Domain).Include(g => g.Account).AsNoTracking().ToList();

            foreach (var userGroup in userGroups)
            {
                var userGroupsMembersIDs = userGroupMemberships.Where(gm => gm.UserGroupID == userGroup.UserGroupID).Select(ids => ids.UserID).ToList();

                // A user in several groups is the same loaded object in each group's Members list.
                userGroup.Members.AddRange(users.Where(u => userGroupsMembersIDs.Contains(u.UserID)));
            }


            return userGroups;
        }

        /// <summary>
        /// Only membership rows change here; no group columns are written, and groups whose
        /// UserGroupID is not stored are skipped.
        /// </summary>
        public void UpdateBulk(List<UserGroup> userGroupsToUpdate)
        {
            if (userGroupsToUpdate.Any())
            {
                var group360BatchSize = RepositoryServices.DatabaseQuerySettingsRepositoryService.GetIn_SqlOperationBatchSize(_parametersRepository);

                var userGroupsOnDB = RetrieveAll().ToList();

                // Loaded separately because RetrieveAll returns users, not membership rows with
                // their IDs, and removals below need those IDs.
                var userGroupMembershipsOnDb = DBContext.UserGroupMemberships.ToList();

                List<Entities.UserGroupMembership> membershipsToAdd = new List<Entities.UserGroupMembership>();
                List<Entities.UserGroupMembership> membershipsToRemove = new List<Entities.UserGroupMembership>();

                foreach (var userGroupToUpdate in userGroupsToUpdate)
                {
                    var userGroupOnDb = userGroupsOnDB.FirstOrDefault(g => g.UserGroupID == userGroupToUpdate.UserGroupID);

                    if (userGroupOnDb != null)
                    {
                        // Stored members {1,2} and wanted members {2,3} produce an add for user 3
                        // here and a removal for user 1 below.
                        membershipsToAdd.AddRange(
                            userGroupToUpdate.Members.FindAll(u => !userGroupOnDb.Members.Exists(m => u.UserID == m.UserID))
                                            .Select(userToAdd => new Entities.UserGroupMembership() { User = userToAdd, Group = userGroupOnDb})
                        );

                        membershipsToRemove.AddRange(
                            userGroupOnDb.Members.FindAll(u => !userGroupToUpdate.Members.Exists(m => u.UserID == m.UserID))
                                            .Select(userToRemove => userGroupMembershipsOnDb.Find(u => u.UserID == userToRemove.UserID && u.UserGroupID == userGroupOnDb.UserGroupID))
                        );
                    }
                }

                // A user is either added or removed for a group, never both, so running adds
                // before deletes does not undo anything.
                AddBulkUserGroupMemberships(membershipsToAdd);
                DeleteBulkUserGroupMemberShips(membershipsToRemove);
            }
        }

        public void DeleteAll()
        {
            // Memberships are cleared before groups, the same order as DeleteBulk.
            DBContext.Database.ExecuteSqlCommand("DELETE FROM UserGroupMemberShips");
            DBContext.Database.ExecuteSqlCommand("DELETE FROM UserGroups");
        }

        /// <summary>
        /// Returns an unexecuted query bound to the current context; it runs only when enumerated.
        /// </summary>
        public IEnumerable<UserGroup> RetrieveManyByDomainPrimaryKeyDC(int primaryKeyDC)
            => DBContext.UserGroups.Include(ug => ug.Domain).Where(ug => ug.Domain.PrimaryKeyDC == primaryKeyDC);

        /// <summary>
        /// An unknown key returns an empty list; otherwise each returned group's Members holds just
        /// this user, not its full membership.
        /// </summary>
        public IEnumerable<UserGroup> RetrieveManyByUserPrimaryKeyDC(int userPrimaryKeyDC)
        {
            Domain.UsersModule.User userOnDB = DBContext.Users.FirstOrDefault<Domain.UsersModule.User>(u => u.PrimaryKeyDC == userPrimaryKeyDC);

            if (userOnDB == null)
                return new List<Domain.UsersModule.UserGroupsModule.UserGroup>();

            // Two steps: collect the user's group IDs, then load those groups with their Domain.
            List<int> userGroupIDs = DBContext.UserGroupMemberships.Where(ug => ug.UserID == userOnDB.UserID).Select(g => g.UserGroupID).ToList<int>();

            List<Domain.UsersModule.UserGroupsModule.UserGroup> userGroups = DBContext.UserGroups.Include(g => g.Domain).Where(ug => userGroupIDs.Contains(ug.UserGroupID)).ToList();

            userGroups.ForEach((g) => g.Members.Add(userOnDB));

            return userGroups;
        }

        /// <summary>
        /// Unlike the method above, Domain is not included and Members is not filled.
        /// </summary>
        public IEnumerable<UserGroup> RetrieveManyByUserID(int userID)
        {
            List<int> userGroupIDs = DBContext.UserGroupMemberships.Where(ug => ug.UserID == userID).Select(g => g.UserGroupID).ToList<int>();

            return DBContext.UserGroups.Where(ug => userGroupIDs.Contains(ug.UserGroupID)).ToList();
        }

        /// <summary>
        /// Column names match the UserGroups table; UserGroupID is copied from each input group
        /// rather than left to the database.
        /// </summary>
        private void AddBulkSqlCe(List<UserGroup> userGroupsToAdd)
        {
            System.Data.DataTable dt = new System.Data.DataTable();

            dt.Columns.Add(new System.Data.DataColumn("UserGroupID", typeof(int)));
            dt.Columns.Add(new System.Data.DataColumn("PrimaryKeyDC", typeof(int)));
            dt.Columns.Add(new System.Data.DataColumn("Name", typeof(string)));
            dt.Columns.Add(new System.Data.DataColumn("DomainID", typeof(int)));

            foreach (var userGroup in userGroupsToAdd)
            {
                var row = dt.NewRow();
                row["UserGroupID"] = userGroup.UserGroupID;
                row["PrimaryKeyDC"] = userGroup.PrimaryKeyDC;
                row["Name"] = userGroup.Name;
                row["DomainID"] = userGroup.DomainID;

                dt.Rows.Add(row);
            }

            Common.SqlCeBulkUtilities.AddBulk(DBContext.Database.Connection.ConnectionString, dt, "UserGroups");

            // Same reload by PrimaryKeyDC and membership derivation as the non-Compact path in
            // AddBulk.
            List<UserGroup> insertedUserGroups = RetrieveAll().Where(userGroup => userGroupsToAdd.Find(g => g.PrimaryKeyDC == userGroup.PrimaryKeyDC) != null).ToList();

            var memberships = RepositoryServices.UserGroupsRepositoryService.GetUserGroupMembershipsToInsert(userGroupsToAdd, insertedUserGroups);
            AddBulkUserGroupMemberships(memberships);
        }

        /// <summary>
        /// Empty input does nothing; on SQL Server Compact the rows are written through a DataTable
        /// named for the UserGroupMemberships table, otherwise through the batch library.
        /// </summary>
        private void AddBulkUserGroupMemberships(List<Infra.Data.EF.Entities.UserGroupMembership> membershipsToAdd)
        {
            if (membershipsToAdd.Any())
            {
                if (DBContext.Database.Connection is System.Data.SqlServerCe.SqlCeConnection)
                {
                    System.Data.DataTable dt = new System.Data.DataTable();

                    dt.Columns.Add(new System.Data.DataColumn("UserGroupMembershipID", typeof(int)));
                    dt.Columns.Add(new System.Data.DataColumn("UserID", typeof(int)));
                    dt.Columns.Add(new System.Data.DataColumn("UserGroupID", typeof(string)));

                    foreach (var item in membershipsToAdd)
                    {
                        var newRow = dt.NewRow();

                        newRow["UserGroupMembershipID"] = item.UserGroupMembershipID;
                        newRow["UserGroupID"] = item.UserGroupID;
                        newRow["UserID"] = item.UserID;

                        dt.Rows.Add(newRow);
                    }

                    Common.SqlCeBulkUtilities.AddBulk(DBContext.Database.Connection.ConnectionString, dt, "UserGroupMemberships");

                    return;
                }

                ndd.EntityFramework.Extensions.EFBatchOperation.For(DBContext, DBContext.UserGroupMemberships)
                                                               .InsertAll(membershipsToAdd);
            }
        }

        /// <summary>
        /// Removes membership rows by their own UserGroupMembershipID, in chunks of the same
        /// configured size and with the same comma-trimmed IN list as DeleteBulk.
        /// </summary>
        private void DeleteBulkUserGroupMemberShips(List<Infra.Data.EF.Entities.UserGroupMembership> userGroupMembershipsToDelete)
        {
            if (userGroupMembershipsToDelete.Any())
            {
                var group360BatchSize = RepositoryServices.DatabaseQuerySettingsRepositoryService.GetIn_SqlOperationBatchSize(_parametersRepository);

                int skip = 0;

                do
                {
                    var batch = userGroupMembershipsToDelete.Skip(skip).Take(group360BatchSize).ToList();

                    var deleteCommand = new System.Text.StringBuilder("DELETE FROM UserGroupMemberShips WHERE UserGroupMemberShipID IN (");

                    foreach (var membershipToDelete in batch)
                    {
                        deleteCommand.Append(membershipToDelete.UserGroupMembershipID + ",");
                    }
                    deleteCommand.Remove(deleteCommand.Length - 1, 1);
                    deleteCommand.Append(")");

                    DBContext.Database.ExecuteSqlCommand(deleteCommand.ToString());

                    skip = skip + batch.Count();

                } while (skip < userGroupMembershipsToDelete.Count);
            }
        }
    }
}
