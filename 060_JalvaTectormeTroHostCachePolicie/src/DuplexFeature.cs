/*
 * Checks whether a job's duplex setting matches the policy value, where "1" means duplex is
 * wanted; exceptions give no match.
 */
using System;
using Newtonsoft.Json.Linq;
using JalvaTec.tormeTro.Host.Cache.Business;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business
{
    public class DuplexFeature : IFeature
    {
        public DuplexFeature(PolicyFeatureParameter _objPolicyFeatureParameter) : base(_objPolicyFeatureParameter) { }

        public override bool Process(Job objJob, User user)
        {
            try
            {
                // A job with one page or none never matches, whatever the setting. For example, 1
                // colour page plus 0 mono pages returns false.
                if ((objJob.colorPages + objJob.monoPages) <= 1)
                {
                    return false;
                }

                bool confParameter = objPolicyFeatureParameter.Value.Equals("1") ? true : false;

                return objJob.duplex == confParameter;
            }
            catch
            {

            }

            return false;
        }

    }
}
