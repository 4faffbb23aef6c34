/*
 * Matches jobs by their duplex setting.
 */
using JalvaTec.tormeTro.Host._360.Domain.JobsModule;

namespace JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.PolicyFiltersModule.PolicyFilterRulesModule
{
    public class DuplexPolicyFilterRule : PolicyFilterRule
    {
        private const string DUPLEX_VALUE = "1";

        protected override bool ProcessRule(Job job)
        {
            // A job of zero or one page never matches, whatever the comparison value.
            if ((job.ColorPages + job.MonoPages) <= 1)
                return false;
            else
            {
                // ComparisonValue "1" matches duplex jobs, and any other value matches simplex
                // ones. Operator is not used.
                bool duplex = ComparisonValue.Equals(DUPLEX_VALUE);
                return job.IsDuplex == duplex;
            }
        }
    }
}
