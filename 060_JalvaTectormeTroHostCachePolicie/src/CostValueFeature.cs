/*
 * Matches a job's cost against the policy parameter through the base decimal comparison.
 */
using Newtonsoft.Json.Linq;
using JalvaTec.tormeTro.Host.Cache.Business;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business
{
    public class CostValueFeature : IFeature
    {
        public CostValueFeature(PolicyFeatureParameter _objPolicyFeatureParameter) : base(_objPolicyFeatureParameter) { }

        public override bool Process(Job objJob, User user)
        {
            // There is no try/catch here, so an exception from the comparison reaches the caller
            // instead of becoming false.
            return CompareDecimal(objPolicyFeatureParameter.PolicyCompareTypeID, objPolicyFeatureParameter.Value, objJob.jobCost);
        }
    }
}
