/*
 * Compares the job's Size with the comparison value through the shared numeric operators of the
 * base class.
 */
using JalvaTec.tormeTro.Host._360.Domain.JobsModule;

namespace JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.PolicyFiltersModule.PolicyFilterRulesModule
{
    public class FileSizePolicyFilterRule : PolicyFilterRule
    {
        protected override bool ProcessRule(Job job)
        {
            return GetRuleOperationResult(job.Size);
        }
    }
}
