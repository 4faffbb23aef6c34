/*
 * Wraps an optional filter rule chain for a policy, or marks the filter as applying to all jobs,
 * and compares filters by content.
 */
using JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.PolicyFiltersModule.PolicyFilterRulesModule;

namespace JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.PolicyFiltersModule
{
    public class PolicyFilter
    {
        public int PolicyFilterID { get; set; }
        public bool ApplyToAllJobs { get; set; }
        public int? PolicyFilterRuleID { get; set; }



        private PolicyFilterRule _policyFilterRule;

        /// <summary>
        /// Keeps PolicyFilterRuleID in step with the assigned rule's ID, and null clears it.
        /// </summary>
        public PolicyFilterRule Rule
        {
            get { return _policyFilterRule; }
            set {
                if (value != null)
                {
                    PolicyFilterRuleID = value.PolicyFilterRuleID;
                }else
                {
                    PolicyFilterRuleID = null;
                }
                _policyFilterRule = value;
            }
        }

        /// <summary>
        /// IDs are ignored. The rules match when both are null, or when this rule's chain IsEqual
        /// the other one.
        /// </summary>
        public bool IsEqual(PolicyFilter filter)
        {
            return filter != null
                   && ApplyToAllJobs == filter.ApplyToAllJobs

                   && (Rule == null && filter.Rule == null
                       || Rule != null && Rule.IsEqual(filter.Rule));
        }


    }
}
