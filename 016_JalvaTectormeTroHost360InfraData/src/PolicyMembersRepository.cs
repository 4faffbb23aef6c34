/*
 * Reads, bulk-inserts and deletes policy member rows through an Entity Framework context that it
 * fetches from an ambient locator each time it needs one. Inserts take one of two paths depending
 * on the live connection. For SQL Server Compact, the members are flattened into a DataTable whose
 * columns mirror the PolicyMembers table and passed to a bulk helper. On any other connection,
 * they are grouped by exact runtime type and inserted with a batch operation. Deletes and key
 * lookups split their input into batches whose size is read through the parameters repository.
 * Reads run one eager-loading query per member subtype and join the results.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.SqlServerCe;
using System.Linq;
using System.Text;
using ndd.EntityFramework.Extensions;
using JalvaTec.tormeTro.Host._360.Domain.ParametersModule;
using JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.PolicyMembersModule;
using JalvaTec.tormeTro.Host._360.Infra.Data.EF.Common;
using JalvaTec.tormeTro.Host._360.Infra.Data.EF.RepositoryServices;
using JalvaTec.tormeTro.Host.Infra.EFManager;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF
{
    /// <summary>
    /// Holds no context instance of its own, so every member works against whatever Host360Context
    /// the locator returns at the moment of the call.
    /// </summary>
    public class PolicyMembersRepository : IPolicyMembersRepository
    {
        /// <summary>
        /// The ambient database context locator
        /// </summary>
        private readonly IAmbientDbContextLocator _ambientDbContextLocator;
        /// <summary>
        /// The parameters repository
        /// </summary>
        private readonly IParametersRepository _parametersRepository;
        /// <summary>
        /// Looks the context up again on every access instead of caching it, so one method may
        /// resolve it several times, and each use gets the context that is ambient at that moment.
        /// </summary>
        private Host360Context DBContext
        {
            get
            {
                return _ambientDbContextLocator.Get<Host360Context>();
            }
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="PolicyMembersRepository"/> class.
        /// </summary>
        /// <param name="ambientDbContextLocator">The ambient database context locator.</param>
        /// <param name="parametersRepository">The parameters repository.</param>
        public PolicyMembersRepository(IAmbientDbContextLocator ambientDbContextLocator, IParametersRepository parametersRepository)
        {
            _ambientDbContextLocator = ambientDbContextLocator;
            // Supplies the batch size read by DeleteBulk and RetrieveManyByPrimaryKeyDC.
            _parametersRepository = parametersRepository;
        }

        /// <summary>
        /// Adds the bulk.
        /// </summary>
        /// <param name="policyMembersToAdd">The policy members to add.</param>
        public void AddBulk(List<PolicyMember> policyMembersToAdd)
        {
            // An empty list returns without touching the context.
            if (policyMembersToAdd.Any())
            {
                // SQL Server Compact is detected by the concrete connection type, and every other
                // connection takes the SQL Server path.
                if (DBContext.Database.Connection is SqlCeConnection)
                {
                    AddBulkSqlCe(policyMembersToAdd);
                }
                else
                {
                    AddBulkSqlServer(policyMembersToAdd);
                }
            }
        }

        /// <summary>
        /// Deletes the bulk.
        /// </summary>
        /// <param name="policyMembersToDelete">The policy members to delete.</param>
        public void DeleteBulk(List<PolicyMember> policyMembersToDelete)
        {
            if (policyMembersToDelete.Any())
            {
                // The same batch size also limits how many ids RetrieveManyByPrimaryKeyDC places
                // in one query.
                var operationBatchSize = DatabaseQuerySettingsRepositoryService.GetIn_SqlOperationBatchSize(_parametersRepository);
                int stillToGo = 0;
                // With a batch size of 500 and 1200 members, the loop runs three statements for
                // 500, 500 and 200 ids, and stillToGo goes 500, 1000, 1200 before the loop ends.
                do
                {
                    var batchToDelete = policyMembersToDelete.Skip(stillToGo).Take(operationBatchSize).ToList();

                    // use sql string concatenation because bulk delete is too slow
                    StringBuilder bulkDelSql = new StringBuilder();
                    // The ids are joined with commas, so members with ids 4, 9 and 12 give DELETE
                    // FROM PolicyMembers WHERE PolicyMemberID IN (4,9,12). The statement runs
                    // straight against the database, so entities the context has already loaded
                    // are not marked as deleted.
                    bulkDelSql.Append("DELETE FROM PolicyMembers WHERE PolicyMemberID IN (");
                    bulkDelSql.Append(string.Join(",", batchToDelete.Select(p => p.PolicyMemberID)));
                    bulkDelSql.Append(")");
                    DBContext.Database.ExecuteSqlCommand(bulkDelSql.ToString());

                    // Advances by the real size of the batch taken, so the last, shorter batch
                    // brings stillToGo up to the count and ends the loop.
                    stillToGo += batchToDelete.Count;
                } while (stillToGo < policyMembersToDelete.Count());

            }

        }
        /// <summary>
        /// Retrieves all.
        /// </summary>
        /// <returns></returns>
        public List<PolicyMember> RetriveAll()
        {
            // Each of the five queries below filters the table to one subtype and eagerly loads
            // that subtype's navigation properties and its Policy. The result is therefore grouped
            // by subtype, not in table order.
            List<PolicyMember> policyMembers = new List<PolicyMember>();

            // User-on-printer members need both User and Printer loaded, unlike the single-key
            // kinds that follow.
            policyMembers.AddRange(DBContext.PolicyMembers.OfType<UserOnPrinterPolicyMember>()
                                                .Include(pm => pm.User)
                                                .Include(pm => pm.Printer)
                                                .Include(pm => pm.Policy));

            policyMembers.AddRange(DBContext.PolicyMembers.OfType<PrinterPolicyMember>()
                                                .Include(pm => pm.Printer)
                                                .Include(pm => pm.Policy));

            policyMembers.AddRange(DBContext.PolicyMembers.OfType<UserPolicyMember>()
                                                .Include(pm => pm.User)
                                                .Include(pm => pm.Policy));

            policyMembers.AddRange(DBContext.PolicyMembers.OfType<UserGroupPolicyMember>()
                                                .Include(pm => pm.UserGroup)
                                                .Include(pm => pm.Policy));

            policyMembers.AddRange(DBContext.PolicyMembers.OfType<PrinterCostGroupPolicyMember>()
                                                .Include(pm => pm.PrinterCostGroup)
                                                .Include(pm => pm.Policy));

            return policyMembers;

        }
        /// <summary>
        /// Retrieves many by primary key dc.
        /// </summary>
        /// <param name="primaryKeyDCsToRetrieve">The primary key dc to retrieve.</param>
        /// <returns></returns>
        public IEnumerable<PolicyMember> RetrieveManyByPrimaryKeyDC(List<int> primaryKeyDCsToRetrieve)
        {
            var operationBatchSize = DatabaseQuerySettingsRepositoryService.GetIn_SqlOperationBatchSize(_parametersRepository);

            var policyMembers = new List<PolicyMember>();
            int stillToGo = 0;
            // This is a do-while loop, so an empty id list still runs the body once with an empty
            // batch. Its five queries match nothing, and an empty list is returned.
            do
            {
                // we need to split the id`s into batches, otherwise a SQL CE can break doing a WHERE IN
                var batchToRetrieve = primaryKeyDCsToRetrieve.Skip(stillToGo).Take(operationBatchSize).ToList();
                List<PolicyMember> retrievedPolicyMembers = new List<PolicyMember>();

                // Contains on the local batch list is translated into an IN over its values,
                // evaluated separately for each subtype query.
                retrievedPolicyMembers.AddRange(DBContext.PolicyMembers.OfType<UserOnPrinterPolicyMember>()
                                                        .Include(pm => pm.User)
                                                        .Include(pm => pm.Printer)
                                                        .Include(pm => pm.Policy)
                                                        .Where(pm => batchToRetrieve.Contains(pm.PrimaryKeyDC)));

                retrievedPolicyMembers.AddRange(DBContext.PolicyMembers.OfType<PrinterPolicyMember>()
                                                        .Include(pm => pm.Printer)
                                                        .Include(pm => pm.Policy)
                                                        .Where(pm => batchToRetrieve.Contains(pm.PrimaryKeyDC)));

                retrievedPolicyMembers.AddRange(DBContext.PolicyMembers.OfType<UserPolicyMember>()
                                                        .Include(pm => pm.User)
                                                        .Include(pm => pm.Policy)
                                                        .Where(pm => batchToRetrieve.Contains(pm.PrimaryKeyDC)));

                retrievedPolicyMembers.AddRange(DBContext.PolicyMembers.OfType<UserGroupPolicyMember>()
                                                        .Include(pm => pm.UserGroup)
                                                        .Include(pm => pm.Policy)
                                                        .Where(pm => batchToRetrieve.Contains(pm.PrimaryKeyDC)));

                retrievedPolicyMembers.AddRange(DBContext.PolicyMembers.OfType<PrinterCostGroupPolicyMember>()
                                                        .Include(pm => pm.PrinterCostGroup)
                                                        .Include(pm => pm.Policy)
                                                        .Where(pm => batchToRetrieve.Contains(pm.PrimaryKeyDC)));

                // Ids with no matching row add nothing, so the result can be shorter than the
                // input list.
                stillToGo += batchToRetrieve.Count;
                policyMembers.AddRange(retrievedPolicyMembers);
            } while (stillToGo < primaryKeyDCsToRetrieve.Count);

            return policyMembers;
        }
        /// <summary>
        /// Adds the bulk SQL ce.
        /// </summary>
        /// <param name="policyMembersToAdd">The policy members to add.</param>
        private void AddBulkSqlCe(List<PolicyMember> policyMembersToAdd)
        {
            // All rows are built in memory first and written in one call at the end.
            var dataTable = new DataTable();

            // Create the columns on the temp table, resembling the PolicyMembers table on SQL
            dataTable.Columns.Add(new DataColumn("PrimaryKeyDC", typeof(Int32)));
            dataTable.Columns.Add(new DataColumn("PolicyID", typeof(Int32)));
            dataTable.Columns.Add(new DataColumn("PrinterCostGroupID", typeof(Int32)));
            dataTable.Columns.Add(new DataColumn("PrinterID", typeof(Int32)));
            dataTable.Columns.Add(new DataColumn("UserGroupID", typeof(Int32)));
            // The user-on-printer kind has its own pair of columns, separate from the UserID and
            // PrinterID columns used by the single-key kinds.
            dataTable.Columns.Add(new DataColumn("UserOnPrinter_UserID", typeof(Int32)));
            dataTable.Columns.Add(new DataColumn("UserOnPrinter_PrinterID", typeof(Int32)));
            dataTable.Columns.Add(new DataColumn("UserID", typeof(Int32)));
            // Receives the class name of the member's kind, set inside the type branches below.
            dataTable.Columns.Add(new DataColumn("PolicyMemberType", typeof(String)));

            foreach (var policyMemberToAdd in policyMembersToAdd)
            {
                var drCurrentRow = dataTable.NewRow();
                // The key and the policy are common to every kind, so they are set before any type
                // check.
                drCurrentRow["PrimaryKeyDC"] = policyMemberToAdd.PrimaryKeyDC;
                drCurrentRow["PolicyID"] = policyMemberToAdd.PolicyID;
                // This check stands apart from the else-if chain below, so every member is also
                // tested against that chain.
                if (policyMemberToAdd is UserOnPrinterPolicyMember)
                {
                    var spcp = policyMemberToAdd as UserOnPrinterPolicyMember;

                    drCurrentRow["UserOnPrinter_UserID"] = spcp.UserID;
                    drCurrentRow["UserOnPrinter_PrinterID"] = spcp.PrinterID;

                    drCurrentRow["PolicyMemberType"] = "UserOnPrinterPolicyMember";
                }
                   
                // PrinterCostGroupPolicyMember is tested before PrinterPolicyMember, so a member
                // that matches both takes only the cost group branch and fills only
                // PrinterCostGroupID.
                if (policyMemberToAdd is PrinterCostGroupPolicyMember)
                {
                    var spcp = policyMemberToAdd as PrinterCostGroupPolicyMember;
                    
                    drCurrentRow["PrinterCostGroupID"] = spcp.PrinterCostGroupID;

                    drCurrentRow["PolicyMemberType"] = "PrinterCostGroupPolicyMember";
                }
                else if (policyMemberToAdd is PrinterPolicyMember)
                {
                    var spp = policyMemberToAdd as PrinterPolicyMember;

                    drCurrentRow["PrinterID"] = spp.PrinterID;

                    drCurrentRow["PolicyMemberType"] = "PrinterPolicyMember";
                }
                else if (policyMemberToAdd is UserPolicyMember)
                {
                    var sup = policyMemberToAdd as UserPolicyMember;

                    drCurrentRow["UserID"] = sup.UserID;

                    drCurrentRow["PolicyMemberType"] = "UserPolicyMember";
                }
                else if (policyMemberToAdd is UserGroupPolicyMember)
                {
                    var sugp = policyMemberToAdd as UserGroupPolicyMember;

                    drCurrentRow["UserGroupID"] = sugp.UserGroupID;

                    drCurrentRow["PolicyMemberType"] = "UserGroupPolicyMember";
                }

                // Key columns that belong to other kinds are kept as database nulls. For example,
                // a printer member ends with a value in PrinterID and nulls in the user, group,
                // cost group and user-on-printer columns.
                drCurrentRow["UserOnPrinter_UserID"] = drCurrentRow["UserOnPrinter_UserID"] ?? DBNull.Value;
                drCurrentRow["UserOnPrinter_PrinterID"] = drCurrentRow["UserOnPrinter_PrinterID"] ?? DBNull.Value;
                drCurrentRow["PrinterCostGroupID"] = drCurrentRow["PrinterCostGroupID"] ?? DBNull.Value;
                drCurrentRow["PrinterID"] = drCurrentRow["PrinterID"] ?? DBNull.Value;
                drCurrentRow["UserID"] = drCurrentRow["UserID"] ?? DBNull.Value;
                drCurrentRow["UserGroupID"] = drCurrentRow["UserGroupID"] ?? DBNull.Value;

                dataTable.Rows.Add(drCurrentRow);
            }
            // The rows go to the bulk helper with the context's connection string and the target
            // table name, not through the context, so this call leaves the inserted members
            // untracked by it.
            SqlCeBulkUtilities.AddBulk(DBContext.Database.Connection.ConnectionString, dataTable, "PolicyMembers");

        }
        /// <summary>
        /// Adds the bulk SQL server.
        /// </summary>
        /// <param name="policyMembersToAdd">The policy members to add.</param>
        private void AddBulkSqlServer(List<PolicyMember> policyMembersToAdd)
        {
            // Grouping uses exact runtime type equality, so a member whose type is none of these
            // five exact types falls into no group and is not inserted. These queries are deferred
            // and run when Any and InsertAll enumerate the list.
            var userOnPrinterPolicyMembers = policyMembersToAdd
                                .Where(pm => pm.GetType().Equals(typeof(UserOnPrinterPolicyMember)))
                                .Cast<UserOnPrinterPolicyMember>();

            var printerPolicyMembers = policyMembersToAdd
                                .Where(pm => pm.GetType().Equals(typeof(PrinterPolicyMember)))
                                .Cast<PrinterPolicyMember>();

            var userGroupPolicyMembers = policyMembersToAdd
                                .Where(pm => pm.GetType().Equals(typeof(UserGroupPolicyMember)))
                                .Cast<UserGroupPolicyMember>();
            var userPolicyMembers = policyMembersToAdd
                                .Where(pm => pm.GetType().Equals(typeof(UserPolicyMember)))
                                .Cast<UserPolicyMember>();
            var printerCostGroupPolicyMembers = policyMembersToAdd
                                .Where(pm => pm.GetType().Equals(typeof(PrinterCostGroupPolicyMember)))
                                .Cast<PrinterCostGroupPolicyMember>();


            // Each non-empty group gets its own batch insert into the PolicyMembers set, in the
            // order user-on-printer, printer, user group, user, printer cost group.
            if (userOnPrinterPolicyMembers.Any())
            {
                EFBatchOperation.For(DBContext, DBContext.PolicyMembers).InsertAll(userOnPrinterPolicyMembers);
            }
            if (printerPolicyMembers.Any())
            {
                EFBatchOperation.For(DBContext, DBContext.PolicyMembers).InsertAll(printerPolicyMembers);
            }
            if (userGroupPolicyMembers.Any())
            {
                EFBatchOperation.For(DBContext, DBContext.PolicyMembers).InsertAll(userGroupPolicyMembers);
            }
            if (userPolicyMembers.Any())
            {
                EFBatchOperation.For(DBContext, DBContext.PolicyMembers).InsertAll(userPolicyMembers);
            }
            if (printerCostGroupPolicyMembers.Any())
            {
                EFBatchOperation.For(DBContext, DBContext.PolicyMembers).InsertAll(printerCostGroupPolicyMembers);
            }

        }

        /// <summary>
        /// Deletes all.
        /// </summary>
        public void DeleteAll()
        {
            // Removes every row in one statement, bypassing the context's change tracking in the
            // same way DeleteBulk does.
            DBContext.Database.ExecuteSqlCommand("DELETE FROM PolicyMembers");
        }
    }
}
