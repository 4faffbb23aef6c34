/*
 * Matches jobs whose title contains the comparison value, ignoring case under the current culture.
 * The operator is not used, and an empty comparison value matches every title.
 */
using System;
using JalvaTec.tormeTro.Host._360.Domain.JobsModule;

namespace JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.PolicyFiltersModule.PolicyFilterRulesModule
{
    public class TitlePolicyFilterRule : PolicyFilterRule
    {
        protected override bool ProcessRule(Job job)
        {
            return job.Title.IndexOf(ComparisonValue, 0, StringComparison.CurrentCultureIgnoreCase) != -1;
        }
    }
}
