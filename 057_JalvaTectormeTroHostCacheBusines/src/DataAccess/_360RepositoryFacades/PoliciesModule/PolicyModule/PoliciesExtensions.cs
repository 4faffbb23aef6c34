/*
 * Converts policies from the 360 domain model into legacy Policy objects, singly or as a list.
 * Name, enabled flag and primary key are copied across, and the message text is wrapped in a new
 * PolicyMessage. The target job type and the billing target become integer codes through two
 * private switch helpers. Behavior parameters come from AsLegacyPolicyBehaviorParameters in the
 * behavior module. The list form only applies the single-item mapping to each element.
 */
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host._360.Domain.PoliciesModule;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.PoliciesModule.PolicyBehaviorModule;


namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.PoliciesModule.PolicyModule
{
    public static class PoliciesExtensions
    {
        /// <summary>
        /// The argument must be non-null, because every property read dereferences it. The result
        /// shares no object with the source except any reference-typed values that are copied
        /// directly.
        /// </summary>
        public static Policy AsLegacyPolicy( this JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.Policy policyToParse)
        {
            return new Policy
                {
                    PolicyID = policyToParse.PrimaryKeyDC,
                    PolicyName = policyToParse.Name,
                    Enabled = policyToParse.Enabled,
                    PolicyMessage = new PolicyMessage {MessageText = policyToParse.Message},
                    JobTypeID = GetPolicyJobTypeId(policyToParse.TargetJobType),
                    PolicyType = GetPolicyTypeId(policyToParse.BillingTarget),
                    PolicyBehaviorParameter = policyToParse.AsLegacyPolicyBehaviorParameters()
                };
        }

        public static List<Policy> AsLegacyPolicies(this IEnumerable<JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.Policy> policiesToParse)
        {
            // ToList runs the mapping at call time rather than lazily. An empty input gives an
            // empty list, a null input makes Select throw, and a null element throws inside
            // AsLegacyPolicy.
            return policiesToParse.Select(p => p.AsLegacyPolicy()).ToList();

        }

        #region Private Methods

        /// <summary>
        /// Private (the user) maps to 1 and corporative (the printer device) to 2; any other
        /// target falls back to 0.
        /// </summary>
        private static int GetPolicyTypeId(PolicyBillingTargets billingTarget)
        {
            switch (billingTarget)
            {
                case PolicyBillingTargets.Private:
                    return 1;
                case PolicyBillingTargets.Corporative:
                    return 2;
                default:
                    return 0;
            }
        }
        /// <summary>
        /// Print 1, scan 2, sent fax 4 (received fax, 5, has no 360 job type). Any other job type
        /// is treated as print (1).
        /// </summary>
        private static int GetPolicyJobTypeId( PolicyJobType targetJobType )
        {
            switch (targetJobType)
            {
                case PolicyJobType.Print:
                    return 1;
                case PolicyJobType.Scan:
                    return 2;
                case PolicyJobType.SentFax:
                    return 4;
                default:
                    return 1;
            }
        }

        #endregion
    }
}
