/*
 * Matches the current local time against the policy parameter through the base time comparison;
 * the job and user are ignored.
 */
using System;
using Newtonsoft.Json.Linq;
using JalvaTec.tormeTro.Host.Cache.Business;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business
{
    public class TimesFeature : IFeature
    {
        public TimesFeature(PolicyFeatureParameter _objPolicyFeatureParameter) : base(_objPolicyFeatureParameter) { }

        public override bool Process(Job objJob, User user)
        {
            try
            {
                // The time is read at call time, so evaluating the same job later can change the
                // result.
                return (CompareTime(objPolicyFeatureParameter.PolicyCompareTypeID, objPolicyFeatureParameter.Value, DateTime.Now));
            }
            catch
            {
            }

            return false;
        }
    }
}
