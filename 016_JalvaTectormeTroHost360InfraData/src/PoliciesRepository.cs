/*
 * Loads, adds, updates and deletes policies through an Entity Framework context that the ambient
 * locator supplies on each access, so every call joins whatever context scope the caller has open.
 * Nothing here calls save. Reads eager-load members, the job filter and its first rule. They then
 * link the rest of each rule chain in memory by following NextFilterRuleID through one full load
 * of the filter rules table. The find-by-member queries first select the IDs of matching members
 * of one member subtype, then return the policies that hold any of those IDs.
 */
using JalvaTec.tormeTro.Host._360.Domain.ParametersModule;
using JalvaTec.tormeTro.Host._360.Domain.PoliciesModule;
using JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.PolicyFiltersModule;
using JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.PolicyFiltersModule.PolicyFilterRulesModule;
using JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.PolicyMembersModule;
using JalvaTec.tormeTro.Host._360.Infra.Data.EF.Common;
using JalvaTec.tormeTro.Host._360.Infra.Data.EF.RepositoryServices;
using JalvaTec.tormeTro.Host.Infra.EFManager;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF
{
    public class PoliciesRepository : IPoliciesRepository
    {
        #region Private Members

        private readonly IAmbientDbContextLocator _ambientDbContextLocator;
        private readonly IParametersRepository _parametersRepository;

        #endregion

        #region Constructors

        public PoliciesRepository(IAmbientDbContextLocator ambientDbContextLocator, IParametersRepository parametersRepository)
        {
            _ambientDbContextLocator = ambientDbContextLocator;
            _parametersRepository = parametersRepository;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Resolved again on every access and never cached, so each call uses whichever
        /// Host360Context is ambient at that moment.
        /// </summary>
        private Host360Context DBContext
        {
            get { return this._ambientDbContextLocator.Get<Host360Context>(); }
        }

        #endregion        

        #region IPoliciesRepository Members

        public List<Policy> RetrieveAll()
        {
            // The includes reach only the first rule of each filter; later rules in the chain are
            // linked afterwards by LoadNextFilterRule.
            var policies = DBContext.Policies
                                    .Include(p => p.Members)
                                    .Include(p => p.JobFilter)
                                    .Include(p => p.JobFilter.Rule)
                                    .ToList();

            // All rules are loaded in one query and shared by every policy, so linking the chains
            // costs no further queries however many policies there are.
            var filterRules = DBContext.PolicyFilterRules.ToList();

            //Load existing filter rules tree
            foreach (var policy in policies.Where(p => !p.JobFilter.ApplyToAllJobs))
            {
                // Filters that apply to all jobs are skipped, so their rule chains are left
                // unlinked.
                LoadNextFilterRule(policy.JobFilter.Rule, filterRules);
            }

            return policies;
        }

        public Policy RetrieveByPrimaryKeyDC(int primaryKeyDC)
        {
            // Yields null when no policy has this key, and that null is returned as is.
            var policy = DBContext.Policies
                           .Include(p => p.Members)
                           .Include(p => p.JobFilter)
                           .Include(p => p.JobFilter.Rule)
                           .FirstOrDefault(p => p.PrimaryKeyDC == primaryKeyDC);

            //Load existing filter rules tree
            if (policy != null && !policy.JobFilter.ApplyToAllJobs && policy.JobFilter.Rule.NextFilterRuleID.HasValue)
            {
                // The rules table is read only when the first rule points to a next one; otherwise
                // the included rule is already the whole chain.
                var filterRules = DBContext.PolicyFilterRules.ToList();
                LoadNextFilterRule(policy.JobFilter.Rule, filterRules);
            }

            return policy;
        }

        /// <summary>
        /// Walks the chain recursively, one call per link. Example: rule 5 points to 9 and 9 has no
        /// next, so 5.NextFilterRule is set to rule 9 from the list and the walk stops there.
        /// </summary>
        private void LoadNextFilterRule(PolicyFilterRule filterRule, List<PolicyFilterRule> filterRules)
        {
            if (filterRule.NextFilterRuleID.HasValue)
            {
                //IncludeNextFilterRule
                filterRule.NextFilterRule = filterRules.Find(f => f.PolicyFilterRuleID == filterRule.NextFilterRuleID);

                if (filterRule.NextFilterRule.NextFilterRuleID.HasValue)
                {
                    LoadNextFilterRule(filterRule.NextFilterRule, filterRules);
                }
            }
        }

        public void Add(Policy policyToAdd)
        {
            // Only starts tracking the policy as Added; the insert happens when the caller's
            // context saves.
            DBContext.Policies.Add(policyToAdd);
        }

        public void Update(Policy policyToUpdate)
        {
            // Marks the policy entry Modified, so its columns are written on the next save.
            DBContext.Entry(policyToUpdate).State = EntityState.Modified;
        }

        public void Delete(Policy policyToDelete)
        {
            // EF6 Remove throws for a detached entity, so a policy from another context is
            // attached first.
            if (DBContext.Entry(policyToDelete).State == EntityState.Detached)
                DBContext.Policies.Attach(policyToDelete);            

            //Delete filter rules recursively
            if (policyToDelete.JobFilter.PolicyFilterRuleID.HasValue)
            {
                DeleteFilterRule(policyToDelete.JobFilter.Rule);
            }

            DBContext.PolicyFilters.Remove(policyToDelete.JobFilter);
            DBContext.Policies.Remove(policyToDelete);
        }        

        /// <summary>
        /// Removes the tail first. Example: for chain 5 to 9, rule 9 is removed, then rule 5. It
        /// follows the NextFilterRule navigation, so every link must be reachable through it.
        /// </summary>
        private void DeleteFilterRule(PolicyFilterRule policyFilterRuleToDelete)
        {
            //Delete next filter rule recursively
            if (policyFilterRuleToDelete.NextFilterRuleID.HasValue)
            {
                DeleteFilterRule(policyFilterRuleToDelete.NextFilterRule);
            }

            DBContext.PolicyFilterRules.Remove(policyFilterRuleToDelete);
        }

        /// <summary>
        /// Each policy goes through Delete, which attaches it if needed and removes its rules and
        /// filter as well.
        /// </summary>
        public void DeleteRange(List<Policy> policiesToDelete)
        {
            foreach(var policy in policiesToDelete)
            {
                Delete(policy);
            }
        }

        public void DeletePolicyFilters(List<PolicyFilter> policyFiltersToDelete)
        {
            // Handing over the current context and the parameters repository lets the service work
            // inside the same ambient scope as this repository.
            PolicyFiltersRepositoryService.DeletePolicyFilters(DBContext, _parametersRepository, policyFiltersToDelete);
        }

        public void DeleteAll()
        {
            // The policy members' last sync date goes as well, so the members are fetched from
            // scratch once policies come back.
            DBContext.Database.ExecuteSqlCommand("DELETE FROM Parameters WHERE ParameterName = @p0", ParameterFactory.GetParameter(ParameterType.PolicyMembersLastSyncDate).ParameterName);
            // These statements run at once as SQL and bypass the change tracker, so entities the
            // context already tracks keep their old state. Policies are deleted before their
            // filters.
            DBContext.Database.ExecuteSqlCommand("DELETE FROM Policies");
            DBContext.Database.ExecuteSqlCommand("DELETE FROM PolicyFilters");
            // Clearing the self-references first lets every rule row be deleted in one statement
            // without a row still pointing at another.
            DBContext.Database.ExecuteSqlCommand("UPDATE PolicyFilterRules SET NextFilterRuleID = NULL");
            DBContext.Database.ExecuteSqlCommand("DELETE FROM PolicyFilterRules");
        }

        #endregion        

        #region Find By PolicyMember

        public IEnumerable<Policy> RetrieveApplicableToEveryone()
        {
            // Returns a deferred query that runs only when enumerated, and it does not include
            // members.
            return DBContext.Policies.Where(p => p.ApplicableToAllUsers);
        }

        public IEnumerable<Policy> RetrieveByUserPrimaryKeyDC(int primaryKeyDC)
        {
            // This empty list is what callers get when no member of this type matches.
            IEnumerable<Policy> allPolicies = new List<Policy>();
            // The ID query is deferred. Any() runs it once, and the Where below embeds it as a
            // subquery instead of a loaded list.
            IEnumerable<int> userPolicyMemberIDs = DBContext.PolicyMembers.OfType<UserPolicyMember>().Include(pm => pm.User).Where(pm => pm.User.PrimaryKeyDC == primaryKeyDC).Select(pm => pm.PolicyMemberID);

            if (userPolicyMemberIDs != null && userPolicyMemberIDs.Any())
            {
                allPolicies = DBContext.Policies.Include(p => p.Members)
                                                .Where(p => p.Members.Any(m => userPolicyMemberIDs.Any(pm => pm == m.PolicyMemberID)));
            }

            return allPolicies;
        }

        public IEnumerable<Policy> RetrieveByUserGroupPrimaryKeyDC(int primaryKeyDC)
        {
            IEnumerable<Policy> allPolicies = new List<Policy>();
            // Same pattern as the user lookup, matching user-group members by the group's key.
            IEnumerable<int> userGroupPolicyMemberIDs = DBContext.PolicyMembers.OfType<UserGroupPolicyMember>()
                                                                  .Include(pm => pm.UserGroup)
                                                                  .Where(pm => pm.UserGroup.PrimaryKeyDC == primaryKeyDC)
                                                                  .Select(pm => pm.PolicyMemberID);

            if (userGroupPolicyMemberIDs != null && userGroupPolicyMemberIDs.Any())
            {
                allPolicies = DBContext.Policies.Include(p => p.Members)
                                                .Where(p => p.Members.Any(m => userGroupPolicyMemberIDs.Any(pm => pm == m.PolicyMemberID)));
            }

            return allPolicies;
        }

        public IEnumerable<Policy> RetrieveByPrinterPrimaryKeyDC(int primaryKeyDC)
        {
            IEnumerable<Policy> allPolicies = new List<Policy>();
            // Same pattern, matching printer members by the printer's key.
            IEnumerable<int> printerPolicyMemberIDs = DBContext.PolicyMembers.OfType<PrinterPolicyMember>()
                                                                .Include(pm => pm.Printer)
                                                                .Where(pm => pm.Printer.PrimaryKeyDC == primaryKeyDC)
                                                                .Select(pm => pm.PolicyMemberID);

            if (printerPolicyMemberIDs != null && printerPolicyMemberIDs.Any())
            {
                allPolicies = DBContext.Policies.Include(p => p.Members)
                                                .Where(p => p.Members.Any(m => printerPolicyMemberIDs.Any(pm => pm == m.PolicyMemberID)));
            }

            return allPolicies;
        }

        public IEnumerable<Policy> RetrieveByPrinterCostGroupPrimaryKeyDC(int primaryKeyDC)
        {
            IEnumerable<Policy> allPolicies = new List<Policy>();
            // Same pattern, matching printer cost group members by the group's key.
            IEnumerable<int> printerGroupPolicyMemberIDs = DBContext.PolicyMembers.OfType<PrinterCostGroupPolicyMember>()
                                                                     .Include(pm => pm.PrinterCostGroup)
                                                                     .Where(pm => pm.PrinterCostGroup.PrimaryKeyDC == primaryKeyDC)
                                                                     .Select(pm => pm.PolicyMemberID);

            if (printerGroupPolicyMemberIDs != null && printerGroupPolicyMemberIDs.Any())
            {
                allPolicies = DBContext.Policies.Include(p => p.Members)
                                                .Where(p => p.Members.Any(m => printerGroupPolicyMemberIDs.Any(pm => pm == m.PolicyMemberID)));
            }

            return allPolicies;
        }

        public IEnumerable<Policy> RetrieveByUserOnPrinterPrimaryKeyDC(int userPrimaryKeyDC, int printerPrimarykeyDC)
        {
            IEnumerable<Policy> allPolicies = new List<Policy>();
            // A member matches only when its user and its printer both match; a user key and a
            // printer key from different members do not count.
            IEnumerable<int> userOnPrinterPolicyMemberIDs = DBContext.PolicyMembers.OfType<UserOnPrinterPolicyMember>()
                                                                      .Include(pm => pm.User)
                                                                      .Include(pm => pm.Printer)
		                                                              .Where(pm => pm.User.PrimaryKeyDC == userPrimaryKeyDC && pm.Printer.PrimaryKeyDC == printerPrimarykeyDC)
                                                                      .Select(pm => pm.PolicyMemberID);

            if (userOnPrinterPolicyMemberIDs != null && userOnPrinterPolicyMemberIDs.Any())
            {
                // The result is a deferred query, so it runs on the ambient context when the
                // caller enumerates it.
                allPolicies = DBContext.Policies.Include(p => p.Members)
                                                .Where(p => p.Members.Any(m => userOnPrinterPolicyMemberIDs.Any(pm => pm == m.PolicyMemberID)));
            }

            return allPolicies;
        } 

        #endregion
    }
}
