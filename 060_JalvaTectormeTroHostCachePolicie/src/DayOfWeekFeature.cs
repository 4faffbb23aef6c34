/*
 * Matches the current day of the week against the policy parameter. The job and user are not
 * consulted, so the outcome depends on when Process runs.
 */
using System;
using Newtonsoft.Json.Linq;
using JalvaTec.tormeTro.Host.Cache.Business;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business
{
    public class DayOfWeekFeature : IFeature
    {
        public DayOfWeekFeature(PolicyFeatureParameter _objPolicyFeatureParameter) : base(_objPolicyFeatureParameter) { }

        public override bool Process(Job objJob, User user)
        {
            try
            {
                int compareType = objPolicyFeatureParameter.PolicyCompareTypeID;
                string pfpData = objPolicyFeatureParameter.Value;

                // DateTime.Now is local time, so the day follows the host's time zone.
                DateTime now = DateTime.Now;
                DayOfWeek jobDay = now.DayOfWeek;

                return CompareDayOfWeek(compareType, pfpData, jobDay);
            }
            catch
            {

            }

            return false;
        }
    }
}
