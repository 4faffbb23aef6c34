/*
 * Compares a job's paper size code with the integer held in the policy parameter, and supports
 * only equality and inequality.
 */
using System;
using Newtonsoft.Json.Linq;
using JalvaTec.tormeTro.Host.Cache.Business;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business
{
    public class PaperSizeFeature : IFeature
    {
        public PaperSizeFeature(PolicyFeatureParameter _objPolicyFeatureParameter) : base(_objPolicyFeatureParameter) { }

        public override bool Process(Job objJob, User user)
        {
            try
            {
                // A non-numeric value throws here, and the catch turns that into false.
                int fData = Convert.ToInt32(objPolicyFeatureParameter.Value);

                // Compare type 2 tests equality and 3 tests inequality; any other type falls
                // through to false.
                if (objPolicyFeatureParameter.PolicyCompareTypeID == 2)
                {
                    return (objJob.paperSize == fData);
                }
                else if (objPolicyFeatureParameter.PolicyCompareTypeID == 3)
                {
                    return (objJob.paperSize != fData);
                }
            }
            catch
            {

            }

            return false;
        }
    }
}
