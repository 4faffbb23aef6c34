/*
 * Checks a job against a colour rule for a policy; any exception while reading the parameter or
 * the job counts as no match.
 */
using System;
using Newtonsoft.Json.Linq;
using JalvaTec.tormeTro.Host.Cache.Business;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business
{
    public class ColorFeature : IFeature
    {
        public ColorFeature(PolicyFeatureParameter _objPolicyFeatureParameter) : base(_objPolicyFeatureParameter) { }

        public override bool Process(Job objJob, User user)
        {
            try
            {
                bool confParameter = objPolicyFeatureParameter.Value.Equals("1") ? true : false;

                // A value of "1" matches jobs with colour pages; any other value matches only jobs
                // with zero colour pages.
                return (objJob.colorPages > 0) == confParameter;
            }
            catch
            {

            }

            return false;
        }
    }
}
