/*
 * Stores and reads manufacturer and model filter members of save-toner rules through the
 * Host360Context that the ambient locator supplies. Bulk add and bulk update choose a path by
 * connection type: SQL Server Compact connections get a DataTable bulk load or one parameterized
 * UPDATE per member, and other connections go through EFBatchOperation. Bulk delete and key lookup
 * split their input into batches whose size is read from the parameters repository. Every read
 * eagerly loads each member's Rule, and the single-member lookups return the first match or null.
 */
using ndd.EntityFramework.Extensions;
using JalvaTec.tormeTro.Host._360.Domain.ParametersModule;
using JalvaTec.tormeTro.Host._360.Domain.SaveTonerModule;
using JalvaTec.tormeTro.Host._360.Infra.Data.EF.Common;
using JalvaTec.tormeTro.Host._360.Infra.Data.EF.RepositoryServices;
using JalvaTec.tormeTro.Host.Infra.EFManager;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.SqlServerCe;
using System.Linq;
using System.Text;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF
{
    public class SaveTonerRuleManufacturerFilterMembersRepository : ISaveTonerRuleManufacturerFilterMembersRepository
    {
        /// <summary>
        /// Supplies the current Host360Context, which every operation here reads through DBContext.
        /// </summary>
        private readonly IAmbientDbContextLocator _ambientDbContextLocator;
        /// <summary>
        /// Only used to read the batch size for the IN-list delete and the key lookup.
        /// </summary>
        private readonly IParametersRepository _parametersRepository;
        /// <summary>
        /// Asks the locator again on every access instead of caching the context, so each call uses
        /// whatever context the locator returns at that moment.
        /// </summary>
        private Host360Context DBContext
        {
            get
            {
                return _ambientDbContextLocator.Get<Host360Context>();
            }
        }

        public SaveTonerRuleManufacturerFilterMembersRepository(IAmbientDbContextLocator ambientDbContextLocator,
            IParametersRepository parametersRepository)
        {
            _ambientDbContextLocator = ambientDbContextLocator;
            _parametersRepository = parametersRepository;
        }

        public void AddBulk(List<SaveTonerRuleManufacturerFilterMember> saveTonerRuleMembersToAdd)
        {
            // An empty list writes nothing on either path.
            if (saveTonerRuleMembersToAdd.Any())
            {
                // SQL Server Compact connections take the DataTable bulk load; any other
                // connection type uses EFBatchOperation.
                if (DBContext.Database.Connection is SqlCeConnection)
                {
                    AddBulkSqlCe(saveTonerRuleMembersToAdd);
                }
                else
                {
                    EFBatchOperation
                        .For(DBContext, DBContext.SaveTonerRuleManufacturerFilterMembers)
                        .InsertAll(saveTonerRuleMembersToAdd);
                }
            }
        }

        public void UpdateBulk(List<SaveTonerRuleManufacturerFilterMember> saveTonerRuleMembersToUpdate)
        {
            // An empty list returns before the context is touched.
            if (!saveTonerRuleMembersToUpdate.Any())
            {
                return;
            }

            if (DBContext.Database.Connection is SqlCeConnection)
            {
                UpdateBulkSqlCe(saveTonerRuleMembersToUpdate);
            }
            else
            {
                EFBatchOperation
                            .For(DBContext, DBContext.SaveTonerRuleManufacturerFilterMembers)
                            .UpdateAll(saveTonerRuleMembersToUpdate, spec =>
                            {
                                // Only these five columns are written; any other mapped property
                                // keeps its stored value.
                                spec.ColumnsToUpdate(
                                    member => member.PrimaryKeyDC,
                                    member => member.Manufacturer,
                                    member => member.Model,
                                    member => member.ApplicableToAll,
                                    member => member.RuleID);
                            });
            }
        }

        public void DeleteBulk(List<SaveTonerRuleManufacturerFilterMember> saveTonerRuleMembersToDelete)
        {
            if (saveTonerRuleMembersToDelete.Any())
            {
                //Cannot use ef batch operation, it wouldn't execute a raw sql (it would create it's own sql statements and then execute it). Must use raw sql.
                int batchSizeToUse = DatabaseQuerySettingsRepositoryService.GetIn_SqlOperationBatchSize(_parametersRepository);
                // Counts members already deleted and serves as the Skip offset for the next batch.
                int retrievedSaveTonerRuleManufacturerMembers = 0;
                // The outer Any check means the loop body runs only when there is at least one
                // member to delete.
                do
                {
                    List<SaveTonerRuleManufacturerFilterMember> batchToDelete = saveTonerRuleMembersToDelete
                        .Skip(retrievedSaveTonerRuleManufacturerMembers)
                        .Take(batchSizeToUse)
                        .ToList();

                    StringBuilder sqlStatementBuilder = new StringBuilder();
                    sqlStatementBuilder.Append("DELETE FROM SaveTonerRuleManufacturerFilterMembers WHERE " +
                        "SaveTonerRuleMemberID IN (");
                    // IDs are joined into the IN list, so members with IDs 4, 7 and 9 give "DELETE
                    // ... WHERE SaveTonerRuleMemberID IN (4,7,9)".
                    sqlStatementBuilder.Append(String.Join(",", batchToDelete.Select(m => m.SaveTonerRuleMemberID)));
                    sqlStatementBuilder.Append(")");

                    DBContext.Database.ExecuteSqlCommand(sqlStatementBuilder.ToString());

                    // With 250 members and a batch size of 100, the counter moves 100, 200, 250,
                    // so three statements run and the loop stops when it reaches the count.
                    retrievedSaveTonerRuleManufacturerMembers += batchToDelete.Count;
                } while (retrievedSaveTonerRuleManufacturerMembers < saveTonerRuleMembersToDelete.Count());
            }
        }

        public List<SaveTonerRuleManufacturerFilterMember> RetrieveManyByPrimaryKeyDC(List<int> primaryKeyDCsToRetrieve)
        {
            // Keys are sent in batches of this size so that each Contains query has a bounded IN
            // list.
            int batchSizeToUse = DatabaseQuerySettingsRepositoryService.GetIn_SqlOperationBatchSize(_parametersRepository);
            List<SaveTonerRuleManufacturerFilterMember> retrievedMembers = new List<SaveTonerRuleManufacturerFilterMember>();
            int retrievedMembersQty = 0;
            // The body runs once even for an empty key list; the counter then stays 0, equals the
            // count, and the loop ends with an empty result.
            do
            {
                List<int> batchToRetrieve = primaryKeyDCsToRetrieve.Skip(retrievedMembersQty)
                    .Take(batchSizeToUse)
                    .ToList();

                List<SaveTonerRuleManufacturerFilterMember> retrievedBatchMembers = new List<SaveTonerRuleManufacturerFilterMember>();
                // Contains over the batch becomes an IN filter on PrimaryKeyDC, and Include loads
                // each member's Rule in the same query.
                retrievedBatchMembers.AddRange(DBContext.SaveTonerRuleManufacturerFilterMembers
                    .Include(m => m.Rule)
                    .Where(m => batchToRetrieve.Contains(m.PrimaryKeyDC))
                    .ToList());

                // Advancing by the batch size taken, not by rows found, keeps keys without a
                // matching row from stalling the loop.
                retrievedMembersQty += batchToRetrieve.Count;
                retrievedMembers.AddRange(retrievedBatchMembers);
            } while (retrievedMembersQty < primaryKeyDCsToRetrieve.Count());

            return retrievedMembers;
        }

        public List<SaveTonerRuleManufacturerFilterMember> RetrieveAll()
        {
            return DBContext.SaveTonerRuleManufacturerFilterMembers
                .Include(m => m.Rule)
                .ToList();
        }

        /// <summary>
        /// Matches only members flagged ApplicableToAll, so the model is ignored; with several
        /// matches the first is returned, and with none the result is null.
        /// </summary>
        public SaveTonerRuleManufacturerFilterMember RetrieveByManufacturer(string manufacturer)
        {
            return DBContext.SaveTonerRuleManufacturerFilterMembers
                .Include(m => m.Rule)
                .Where(m => m.Manufacturer == manufacturer && m.ApplicableToAll)
                .FirstOrDefault();
        }

        /// <summary>
        /// Requires an exact match on both manufacturer and model, whatever ApplicableToAll holds;
        /// with no match the result is null.
        /// </summary>
        public SaveTonerRuleManufacturerFilterMember RetrieveByManufacturerAndModel(string manufacturer, string modelName)
        {
            return DBContext.SaveTonerRuleManufacturerFilterMembers
                .Include(m => m.Rule)
                .Where(m => m.Manufacturer == manufacturer && m.Model == modelName)
                .FirstOrDefault();
        }

        private void AddBulkSqlCe(List<SaveTonerRuleManufacturerFilterMember> membersToAdd)
        {
            // Column names match the target table's columns; SaveTonerRuleMemberID is not among
            // them.
            DataTable membersDataTable = new DataTable();
            membersDataTable.Columns.Add(new DataColumn("PrimaryKeyDC", typeof(int)));
            membersDataTable.Columns.Add(new DataColumn("RuleID", typeof(int)));
            membersDataTable.Columns.Add(new DataColumn("Manufacturer", typeof(string)));
            membersDataTable.Columns.Add(new DataColumn("ApplicableToAll", typeof(bool)));
            membersDataTable.Columns.Add(new DataColumn("Model", typeof(string)));

            foreach (var member in membersToAdd)
            {
                DataRow row = membersDataTable.NewRow();
                row["PrimaryKeyDC"] = member.PrimaryKeyDC;
                row["RuleID"] = member.RuleID;
                row["Manufacturer"] = member.Manufacturer;
                row["ApplicableToAll"] = member.ApplicableToAll;
                row["Model"] = member.Model;

                if (row["Model"] == null)
                {
                    row["Model"] = System.DBNull.Value;
                }

                membersDataTable.Rows.Add(row);
            }

            // Hands the filled table and the target table name to SqlCeBulkUtilities, together
            // with the connection string of the current context.
            SqlCeBulkUtilities.AddBulk(DBContext.Database.Connection.ConnectionString, membersDataTable, "SaveTonerRuleManufacturerFilterMembers");
        }

        private void UpdateBulkSqlCe(List<SaveTonerRuleManufacturerFilterMember> membersToUpdate)
        {
            // Issues one UPDATE per member, keyed by SaveTonerRuleMemberID, so the number of round
            // trips grows with the list size.
            foreach (SaveTonerRuleManufacturerFilterMember member in membersToUpdate)
            {
                StringBuilder sqlStatementBuilder = new StringBuilder();
                sqlStatementBuilder.Append("UPDATE SaveTonerRuleManufacturerFilterMembers SET ");
                sqlStatementBuilder.Append("PrimaryKeyDC=@primaryKeyDC, ");
                sqlStatementBuilder.Append("Manufacturer=@manufacturer, ");
                sqlStatementBuilder.Append("Model=@model, ");
                sqlStatementBuilder.Append("ApplicableToAll=@applicableToAll, ");
                sqlStatementBuilder.Append("RuleID=@ruleID ");
                sqlStatementBuilder.Append("WHERE SaveTonerRuleMemberID=@memberID");

                // Values go in as typed parameters rather than being spliced into the SQL text.
                SqlCeParameter memberIdParameter = new SqlCeParameter("@memberID", SqlDbType.Int);
                SqlCeParameter primaryKeyDCParameter = new SqlCeParameter("@primaryKeyDC", SqlDbType.Int);
                SqlCeParameter manufacturerParameter = new SqlCeParameter("@manufacturer", SqlDbType.NVarChar);
                SqlCeParameter modelParameter = new SqlCeParameter("@model", SqlDbType.NVarChar);
                SqlCeParameter applicableToAllParameter = new SqlCeParameter("@applicableToAll", SqlDbType.Bit);
                SqlCeParameter ruleIDParameter = new SqlCeParameter("@ruleID", SqlDbType.Int);

                memberIdParameter.Value = member.SaveTonerRuleMemberID;
                primaryKeyDCParameter.Value = member.PrimaryKeyDC;
                manufacturerParameter.Value = member.Manufacturer;
                modelParameter.Value = member.Model;
                applicableToAllParameter.Value = member.ApplicableToAll;
                ruleIDParameter.Value = member.RuleID;

                // A parameter whose Value is null sends no value, so a missing Model is replaced
                // by DBNull.Value to write SQL NULL instead.
                if (modelParameter.Value == null)
                {
                    modelParameter.Value = DBNull.Value;
                }

                DBContext.Database.ExecuteSqlCommand(sqlStatementBuilder.ToString(), memberIdParameter, primaryKeyDCParameter,
                    manufacturerParameter, modelParameter,
                    applicableToAllParameter, ruleIDParameter);
            }
        }
    }
}
