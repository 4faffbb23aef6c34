/*
 * Turns a 360 domain policy into the legacy list of behavior parameters, each pairing the policy's
 * PrimaryKeyDC with a behavior ID and an integer value. The policy's runtime type picks the shape.
 * A permission policy gives one parameter whose ID encodes the permission type, and a security
 * policy gives two flag parameters. A conversion policy gives two parameters whose IDs depend on
 * mono versus duplex. Two private helpers translate the domain enums into the legacy integer
 * codes.
 */
using System.Collections.Generic;
using JalvaTec.tormeTro.Host._360.Domain.PoliciesModule;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.PoliciesModule.PolicyBehaviorModule
{
    public static class PolicyBehaviorExtensions
    {

        #region FIELDS

        /// <summary>
        /// Behavior IDs for permission policies; ParsePermissionPolicyType returns one of these.
        /// </summary>
        private const int PERMISSION_ALLOW_BEHAVIOR_VALUE = 1;
        private const int PERMISSION_NOTIFY_BEHAVIOR_VALUE = 3;
        private const int PERMISSION_ALERT_BEHAVIOR_VALUE = 4;
        private const int PERMISSION_DENY_BEHAVIOR_VALUE = 5;

        /// <summary>
        /// Behavior IDs for the two security parameters, each carrying a 0 or 1 value.
        /// </summary>
        private const int SECURITY_STAMP_LOGON_STATUS_BEHAVIOR_VALUE = 10;
        private const int SECURITY_STAMP_LOGON_BEHAVIOR_VALUE = 6;

        private const int CONVERSION_MONO_BEHAVIOR_VALUE = 8;
        private const int CONVERSION_MONO_NOTIFY_BEHAVIOR_VALUE = 12;

        private const int CONVERSION_DUPLEX_BEHAVIOR_VALUE = 9;
        private const int CONVERSION_DUPLEX_NOTIFY_BEHAVIOR_VALUE = 13;

        /// <summary>
        /// These are values, not IDs: they go into PolicyBehaviorValue of the main conversion
        /// parameter.
        /// </summary>
        private const int CONVERSION_SUGEST_ACTION_VALUE = 2;
        private const int CONVERSION_FORCE_ACTION_VALUE = 1;
        private const int CONVERSION_NOT_CONVERT_ACTION_VALUE = 0;

        #endregion

        /// <summary>
        /// A policy that is none of the three handled types yields an empty list rather than null.
        /// The is checks run in order, so the first matching type decides the shape.
        /// </summary>
        public static List<PolicyBehaviorParameter> AsLegacyPolicyBehaviorParameters(this JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.Policy policyToParse)
        {
            var policyBehaviorParameters = new List<PolicyBehaviorParameter>();

            if (policyToParse is PermissionPolicy)
            {
                // Permission behavior is carried entirely in the ID, so the value is fixed at 0.
                var policyBehaviorParameter = new PolicyBehaviorParameter()
                {
                    PolicyID = policyToParse.PrimaryKeyDC,
                    PolicyBehaviorID = ParsePermissionPolicyType(((PermissionPolicy)policyToParse).Type),
                    PolicyBehaviorValue = 0
                };

                policyBehaviorParameters.Add(policyBehaviorParameter);
            }
            else if (policyToParse is SecurityPolicy)
            {
                // Booleans are encoded as 1 for true and 0 for false; for example PrintStampLogon
                // true and Notify false gives (10, 1) followed by (6, 0).
                var securityStampLogonStatusPolicyBehaviorParameter = new PolicyBehaviorParameter()
                {
                    PolicyID = policyToParse.PrimaryKeyDC,
                    PolicyBehaviorID = SECURITY_STAMP_LOGON_STATUS_BEHAVIOR_VALUE,
                    PolicyBehaviorValue = ((SecurityPolicy)policyToParse).PrintStampLogon ? 1 : 0
                };

                var securityStampLogonPolicyBehaviorParameter = new PolicyBehaviorParameter()
                {
                    PolicyID = policyToParse.PrimaryKeyDC,
                    PolicyBehaviorID = SECURITY_STAMP_LOGON_BEHAVIOR_VALUE,
                    PolicyBehaviorValue = ((SecurityPolicy)policyToParse).Notify ? 1 : 0
                };

                policyBehaviorParameters.Add(securityStampLogonStatusPolicyBehaviorParameter);
                policyBehaviorParameters.Add(securityStampLogonPolicyBehaviorParameter);
            }
            else if (policyToParse is ConversionPolicy)
            {
                // Only Mono takes this branch; every other ConversionPolicyType falls through to
                // the duplex IDs below.
                if (((ConversionPolicy)policyToParse).Type == ConversionPolicyType.Mono)
                {
                    // The first parameter holds the action code and the second holds the Notify
                    // flag; for example a mono policy with Force and Notify true gives (8, 1) then
                    // (12, 1).
                    var monoConversionPolicyBehaviorParameter = new PolicyBehaviorParameter()
                    {
                        PolicyID = policyToParse.PrimaryKeyDC,
                        PolicyBehaviorID = CONVERSION_MONO_BEHAVIOR_VALUE,
                        PolicyBehaviorValue = ParseConversionPolicyAction(((ConversionPolicy)policyToParse).Action)
                    };

                    var monoConversionNotifyPolicyBehaviorParameter = new PolicyBehaviorParameter()
                    {
                        PolicyID = policyToParse.PrimaryKeyDC,
                        PolicyBehaviorID = CONVERSION_MONO_NOTIFY_BEHAVIOR_VALUE,
                        PolicyBehaviorValue = ((ConversionPolicy)policyToParse).Notify ? 1 : 0
                    };

                    policyBehaviorParameters.Add(monoConversionPolicyBehaviorParameter);
                    policyBehaviorParameters.Add(monoConversionNotifyPolicyBehaviorParameter);
                }
                else
                {
                    var duplexConversionPolicyBehaviorParameter = new PolicyBehaviorParameter()
                    {
                        PolicyID = policyToParse.PrimaryKeyDC,
                        PolicyBehaviorID = CONVERSION_DUPLEX_BEHAVIOR_VALUE,
                        PolicyBehaviorValue = ParseConversionPolicyAction(((ConversionPolicy)policyToParse).Action)
                    };

                    var duplexConversionPolicyNotifyBehaviorParameter = new PolicyBehaviorParameter()
                    {
                        PolicyID = policyToParse.PrimaryKeyDC,
                        PolicyBehaviorID = CONVERSION_DUPLEX_NOTIFY_BEHAVIOR_VALUE,
                        PolicyBehaviorValue = ((ConversionPolicy)policyToParse).Notify ? 1 : 0
                    };

                    policyBehaviorParameters.Add(duplexConversionPolicyBehaviorParameter);
                    policyBehaviorParameters.Add(duplexConversionPolicyNotifyBehaviorParameter);
                }
            }

            return policyBehaviorParameters;
        }

        /// <summary>
        /// Any action other than Suggest or Force maps to 0.
        /// </summary>
        private static int ParseConversionPolicyAction(ConversionAction action)
        {
            switch (action)
            {
                case ConversionAction.Suggest:
                    return CONVERSION_SUGEST_ACTION_VALUE;
                case ConversionAction.Force:
                    return CONVERSION_FORCE_ACTION_VALUE;
                default:
                    return CONVERSION_NOT_CONVERT_ACTION_VALUE;
            }
        }

        /// <summary>
        /// Any type other than Notify, Alert or Deny, including values outside the enum, maps to
        /// the allow ID 1.
        /// </summary>
        private static int ParsePermissionPolicyType(PermissionPolicyType type)
        {
            switch (type)
            {
                case PermissionPolicyType.Notify:
                    return PERMISSION_NOTIFY_BEHAVIOR_VALUE;
                case PermissionPolicyType.Alert:
                    return PERMISSION_ALERT_BEHAVIOR_VALUE;
                case PermissionPolicyType.Deny:
                    return PERMISSION_DENY_BEHAVIOR_VALUE;
                default:
                    return PERMISSION_ALLOW_BEHAVIOR_VALUE;
            }
        }
    }
}
