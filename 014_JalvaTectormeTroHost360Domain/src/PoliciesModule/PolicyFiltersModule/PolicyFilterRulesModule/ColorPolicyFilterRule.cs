/*
 * Matches a job by whether it contains color pages.
 */
using JalvaTec.tormeTro.Host._360.Domain.JobsModule;

namespace JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.PolicyFiltersModule.PolicyFilterRulesModule
{
    public class ColorPolicyFilterRule : PolicyFilterRule
    {
        private const string COLOR_VALUE = "1";

        public bool Color
        {
            get { return ComparisonValue.Equals(COLOR_VALUE); }
        }

        protected override bool ProcessRule(Job job)
        {
            // ComparisonValue "1" matches jobs with at least one color page, and any other value
            // matches jobs with none. Operator is not used.
            return (job.ColorPages > 0) == Color;
        }        
    }
}
