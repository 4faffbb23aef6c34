/*
 * Deletes policy filters and the rule chains linked from them. Rules are deleted one at a time on
 * SQL Server Compact and in batched IN statements on other connections. DeletePolicyFilters is the
 * entry point: it deletes the filter rows first, in batches, and then follows each filter's rule
 * chain through its NextFilterRule links. It does this only for filters whose ApplyToAllJobs is
 * false. Each bulk method reads the batch size from the parameters repository, and the chain walk
 * needs the linked rule objects present in memory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlServerCe;
using JalvaTec.tormeTro.Host._360.Domain.ParametersModule;
using JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.PolicyFiltersModule;
using JalvaTec.tormeTro.Host._360.Infra.Data.EF.Common;
using JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.PolicyFiltersModule.PolicyFilterRulesModule;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.RepositoryServices
{
    public class PolicyFiltersRepositoryService
    {
        /// <summary>
        /// Takes whole filter objects rather than IDs because rule deletion needs each filter's
        /// Rule and ApplyToAllJobs flag. An empty list runs no SQL at all, since both bulk methods
        /// check Count and the loops have nothing to visit.
        /// </summary>
        public static void DeletePolicyFilters(Host360Context dbContext, IParametersRepository parametersRepository, List<Domain.PoliciesModule.PolicyFiltersModule.PolicyFilter> policyFiltersToDelete)
        {
            var policyFilterIdsToDelete = policyFiltersToDelete.Select(p => p.PolicyFilterID).ToList();

            DeleteBulkPolicyFilters(dbContext, policyFilterIdsToDelete, parametersRepository);

            // SQL Server Compact gets one DELETE per rule, while other connections gather every
            // rule ID first so that the rules can be deleted in IN batches.
            if (dbContext.Database.Connection is SqlCeConnection)
            {
                // Filters with ApplyToAllJobs set to true are skipped, so their Rule is not
                // deleted here.
                foreach (var policyFilterRuleToDelete in policyFiltersToDelete
                    .Where(p => p.ApplyToAllJobs == false)
                    .Select(p => p.Rule))
                {
                    DeleteFilterRule(dbContext, policyFilterRuleToDelete);
                }
            }
            else
            {
                var policyFilterRuleIdsToDelete = new List<int>();

                foreach (var policyFilterRuleToDelete in policyFiltersToDelete
                    .Where(p => p.ApplyToAllJobs == false)
                    .Select(p => p.Rule))
                {
                    // IDs are appended chain by chain, so filters with chains 5 -> 8 and 12
                    // produce the list 5, 8, 12.
                    policyFilterRuleIdsToDelete.AddRange(GetPolicyFilterRuleIdsToDelete(policyFilterRuleToDelete));
                }

                DeleteBulkPolicyFilterRules(dbContext, policyFilterRuleIdsToDelete, parametersRepository);
            }
        }

        /// <summary>
        /// Deletes the rule and then recurses into NextFilterRule, so a chain of three rules issues
        /// three DELETE statements, head first. NextFilterRule must be set whenever
        /// NextFilterRuleID has a value, because a null object there throws when the recursive call
        /// reads its PolicyFilterRuleID.
        /// </summary>
        public static void DeleteFilterRule(Host360Context dbContext, PolicyFilterRule policyFilterRuleToDelete)
        {
            dbContext.Database.ExecuteSqlCommand(
                                $"DELETE FROM PolicyFilterRules WHERE PolicyFilterRuleID = {policyFilterRuleToDelete.PolicyFilterRuleID}");

            if (policyFilterRuleToDelete.NextFilterRuleID.HasValue)
            {
                DeleteFilterRule(dbContext, policyFilterRuleToDelete.NextFilterRule);
            }
        }

        /// <summary>
        /// Yields the given rule first and the chain tail last: for rules 5 -&gt; 8 -&gt; 9 the
        /// order is 5, 8, 9, so a batch never deletes a rule that a later batch's rule still
        /// points to.
        /// </summary>
        private static IEnumerable<int> GetPolicyFilterRuleIdsToDelete(PolicyFilterRule policyFilterRuleToDelete)
        {
            yield return policyFilterRuleToDelete.PolicyFilterRuleID;

            if (policyFilterRuleToDelete.NextFilterRuleID.HasValue)
            {
                foreach (var nextPolicyFilterRuleId in GetPolicyFilterRuleIdsToDelete(policyFilterRuleToDelete.NextFilterRule))
                {
                    yield return nextPolicyFilterRuleId;
                }
            }
        }

        /// <summary>
        /// Deletes rule IDs in IN lists of the configured size. With 5 IDs and a batch size of 2,
        /// the statements cover 2, 2 and 1 IDs as startIndex moves through 0, 2, 4 and 5.
        /// </summary>
        private static void DeleteBulkPolicyFilterRules(Host360Context dbContext, List<int> policyFilterRuleIdsToDelete, IParametersRepository parametersRepository)
        {
            if (policyFilterRuleIdsToDelete.Count > 0)
            {
                var batchSize = DatabaseQuerySettingsRepositoryService.GetIn_SqlOperationBatchSize(parametersRepository);

                int startIndex = 0;
                // The first pass runs without a check because the Count test above guarantees that
                // the first batch is not empty.
                do
                {
                    var batchToDelete = policyFilterRuleIdsToDelete.Skip(startIndex).Take(batchSize).ToList();

                    var sqlToDeleteBatch = new StringBuilder();
                    sqlToDeleteBatch.Append(@"DELETE FROM PolicyFilterRules WHERE PolicyFilterRuleID IN (");
                    sqlToDeleteBatch.Append(string.Join(",", batchToDelete));
                    sqlToDeleteBatch.Append(")");

                    dbContext.Database.ExecuteSqlCommand(sqlToDeleteBatch.ToString());
                    // Advancing by the actual batch count lets the last, shorter batch end the
                    // loop exactly at Count.
                    startIndex = startIndex + batchToDelete.Count;
                }
                while (startIndex < policyFilterRuleIdsToDelete.Count());
            }
        }

        /// <summary>
        /// Uses the same batching as DeleteBulkPolicyFilterRules, applied to PolicyFilters by
        /// PolicyFilterID.
        /// </summary>
        private static void DeleteBulkPolicyFilters(Host360Context dbContext, List<int> policyFilterIdsToDelete, IParametersRepository parametersRepository)
        {
            if (policyFilterIdsToDelete.Count > 0)
            {
                var batchSize = DatabaseQuerySettingsRepositoryService.GetIn_SqlOperationBatchSize(parametersRepository);

                int startIndex = 0;
                do
                {
                    var batchToDelete = policyFilterIdsToDelete.Skip(startIndex).Take(batchSize).ToList();

                    var sqlToDeleteBatch = new StringBuilder();
                    sqlToDeleteBatch.Append(@"DELETE FROM PolicyFilters WHERE PolicyFilterID IN (");
                    sqlToDeleteBatch.Append(string.Join(",", batchToDelete));
                    sqlToDeleteBatch.Append(")");

                    dbContext.Database.ExecuteSqlCommand(sqlToDeleteBatch.ToString());
                    startIndex = startIndex + batchToDelete.Count;
                }
                while (startIndex < policyFilterIdsToDelete.Count());
            }
        }
    }
}
