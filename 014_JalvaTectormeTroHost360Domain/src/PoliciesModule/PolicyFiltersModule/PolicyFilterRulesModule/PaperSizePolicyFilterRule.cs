/*
 * Matches a job's paper size ID against the integer in the comparison value.
 */
using System;
using JalvaTec.tormeTro.Host._360.Domain.JobsModule;

namespace JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.PolicyFiltersModule.PolicyFilterRulesModule
{
    public class PaperSizePolicyFilterRule : PolicyFilterRule
    {
        protected override bool ProcessRule(Job job)
        {
            // Convert.ToInt32 parses with the current culture. Only Equals and Different are
            // handled; every other operator returns false.
            Int32 paperSizeID = Convert.ToInt32(ComparisonValue);

            if (Operator == PolicyFilterRuleOperator.Equals)
                return job.PaperSizeID == paperSizeID;
            else if (Operator == PolicyFilterRuleOperator.Different)
                return job.PaperSizeID != paperSizeID;
            else
                return false;
        }
    }
}
