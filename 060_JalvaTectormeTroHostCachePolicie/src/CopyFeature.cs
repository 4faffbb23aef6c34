/*
 * Matches a job's copy count against the policy parameter through the base integer comparison; any
 * exception yields no match.
 */
using Newtonsoft.Json.Linq;
using JalvaTec.tormeTro.Host.Cache.Business;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business
{
    public class CopyFeature : IFeature
    {

        public CopyFeature(PolicyFeatureParameter _objPolicyFeatureParameter) : base(_objPolicyFeatureParameter) { }

        public override bool Process(Job objJob, User user)
        {
            try
            {
                // The compare type ID picks the test, and the value is passed as text without
                // parsing here.
                return CompareInteger(objPolicyFeatureParameter.PolicyCompareTypeID, objPolicyFeatureParameter.Value, objJob.copies);
            }
            catch
            {

            }

            return false;
        }
    }
}
