/*
 * Compares the job's Quality number with the comparison value through the shared numeric operators
 * of the base class.
 */
using JalvaTec.tormeTro.Host._360.Domain.JobsModule;

namespace JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.PolicyFiltersModule.PolicyFilterRulesModule
{
    public class PrintQualityPolicyFilterRule : PolicyFilterRule
    {
        protected override bool ProcessRule(Job job)
        {
            return GetRuleOperationResult(job.Quality);
        }
    }
}
