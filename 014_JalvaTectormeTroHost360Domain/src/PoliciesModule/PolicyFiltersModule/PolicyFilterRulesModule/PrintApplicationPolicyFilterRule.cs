/*
 * Matches jobs whose origin print application ID equals the integer in the comparison value,
 * whatever the operator.
 */
using System;
using JalvaTec.tormeTro.Host._360.Domain.JobsModule;

namespace JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.PolicyFiltersModule.PolicyFilterRulesModule
{
    public class PrintApplicationPolicyFilterRule : PolicyFilterRule
    {
        protected override bool ProcessRule(Job job)
        {
            Int32 printApplicationID = Convert.ToInt32(ComparisonValue);
            return job.OriginPrintApplicationID == printApplicationID;
        }
    }
}
