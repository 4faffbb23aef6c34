/*
 * A policy feature that matches when the job's document title contains the parameter's value,
 * ignoring case under the current culture; an IndexOf result of -1 means no match. Any exception,
 * for example from a null title or value, makes the feature fail instead of propagating.
 */
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host.Common.Util;
using System;
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Common;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business
{
    public class TitleFeature : IFeature
    {
        public TitleFeature(PolicyFeatureParameter _objPolicyFeatureParameter) : base(_objPolicyFeatureParameter) { }

        public override bool Process(Job objJob, User user)
        {
            try
            {
                return (objJob.docTitle.IndexOf(objPolicyFeatureParameter.Value,
                    0,
                    StringComparison.CurrentCultureIgnoreCase) != -1);
            }
            catch (Exception)
            {
            }

            return false;
        }
    }
}
