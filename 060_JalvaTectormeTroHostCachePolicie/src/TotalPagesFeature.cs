/*
 * A policy feature that counts the job's pages as (colorPages + monoPages) × copies and passes
 * that total, with the parameter's compare type and value, to CompareInteger. Example: 3 color and
 * 2 mono pages with 4 copies give 20. Any exception gives false.
 */
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host.Common.Util;
using System;
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Common;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business
{
    public class TotalPagesFeature : IFeature
    {
        public TotalPagesFeature(PolicyFeatureParameter _objPolicyFeatureParameter) : base(_objPolicyFeatureParameter) { }

        public override bool Process(Job objJob, User user)
        {
            try
            {
                return CompareInteger(objPolicyFeatureParameter.PolicyCompareTypeID,
                    objPolicyFeatureParameter.Value,
                    ((objJob.colorPages + objJob.monoPages) * objJob.copies));
            }
            catch (Exception)
            {
            }

            return false;
        }
    }
}
