/*
 * Evaluates a list of policies either against a job or against a billing target and job type
 * alone, and collects what those policies demand. Validate passes each policy to ValidatePolicy,
 * which checks its billing and job type, combines its feature tests through ExpressionManager and,
 * on success, lets ApplyPolicy record its behaviors. Behavior IDs 6 to 13 update the public
 * properties, and all other IDs go through CheckFeatureResult into featureList, which keeps one
 * FeatureResult per feature key, preferring a lower level and a stronger behavior. The Get methods
 * only read that shared state, so Validate must run first; nothing resets it, so the results of
 * repeated runs accumulate.
 */
using Newtonsoft.Json;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host.Cache.Business.LegacyIoC;
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Common;
using JalvaTec.tormeTro.Host.Common.Util;
using System.Security;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business
{
    public class JobValidator
    {
        /// <summary>
        /// Behaviors are compared by numeric value throughout, so the order matters: Allow is the
        /// weakest, Deny is the strongest, and a higher value overrides a lower one.
        /// </summary>
        public enum PolicyBehavior
        {
            Allow = 1,
            AllowOnly = 2,
            Notify = 3,
            Alert = 4,
            Deny = 5
        }

        /// <summary>
        /// These two hold the Level of the policy whose value StampLogon and StampLogonStatus
        /// currently carry; a competing policy with a lower Level number replaces it.
        /// </summary>
        private int _levelStampLogon = 6;
        private int _levelStampLogonStatus = 6;
        /// <summary>
        /// Null when the validator is built from a billing target, which makes ValidateFeature take
        /// its restricted path.
        /// </summary>
        private Job objJob;
        private List<PoliciesManager.PolicyData> policyList;
        private string targetBilling;
        /// <summary>
        /// Numeric job type, either from GetJobType (print 1, copy 2, scan 4, fax 5, unknown 0) or
        /// passed in directly.
        /// </summary>
        private int jobType;
        /// <summary>
        /// When this is 1, ValidateJobType accepts every policy whatever its job type; the
        /// job-based constructor leaves it at 0.
        /// </summary>
        private int _checkpolices;
        private User _user { get; set; }
        /// <summary>
        /// Policy ID recorded by behaviors 12 and 13; GetFeaturesResult falls back to it when the
        /// winning result carries no policy ID.
        /// </summary>
        private int _policyId = 0;

        /// <summary>
        /// Builds the validator from a job: the billing target and job type are read from it, so
        /// the job and its billingTarget and jobType must be non-null. Every behavior property
        /// starts at -1, meaning no policy has set it yet.
        /// </summary>
        public JobValidator(Job _objJob, List<PoliciesManager.PolicyData> _policyList, AccessUserCredential user = null)
        {
            objJob = _objJob;
            policyList = _policyList;
            targetBilling = objJob.billingTarget;
            jobType = GetJobType(objJob.jobType);

            StampLogon = -1;
            AuditJobContent = -1;
            ConvertToMono = -1;
            ConvertToDuplex = -1;
            StampLogonStatus = -1;
            AuditJobContentStatus = -1;
            ConvertToMonoNotify = -1;
            ConvertToDuplexNotify = -1;
            featureList = new Dictionary<int, FeatureResult>();

            if (user != null)
            {
                _user = new User {LogonName = user.logon, Domain = new Cache.Business.Domain {Name = user.domainName}};
            }
        }

        /// <summary>
        /// Builds the validator without a job, from a billing target and a numeric job type;
        /// ValidateFeature then evaluates only time, day-of-week, color and duplex parameters,
        /// according to the policy's job type.
        /// </summary>
        public JobValidator(string _targetBilling, List<PoliciesManager.PolicyData> _policyList, int _jobType, int checkpolices)
        {
            objJob = null;
            policyList = _policyList;
            targetBilling = _targetBilling;
            jobType = _jobType;

            StampLogon = -1;
            AuditJobContent = -1;
            ConvertToMono = -1;
            ConvertToDuplex = -1;
            StampLogonStatus = -1;
            AuditJobContentStatus = -1;
            ConvertToMonoNotify = -1;
            ConvertToDuplexNotify = -1;
            _checkpolices = checkpolices;
            featureList = new Dictionary<int, FeatureResult>();
        }

        /// <summary>
        /// Each of these stays -1 until ApplyPolicy sees the matching behavior ID from 6 to 13;
        /// after that it holds that behavior's PolicyBehaviorValue.
        /// </summary>
        public int StampLogon { get; set; }
        public int AuditJobContent { get; set; }
        public int ConvertToMono { get; set; }
        public int ConvertToDuplex { get; set; }
        public int StampLogonStatus { get; set; }
        public int AuditJobContentStatus {get;set;}
        public int ConvertToMonoNotify { get; set; }
        public int ConvertToDuplexNotify { get; set; }

        /// <summary>
        /// Runs the policies in list order, which matters because several rules keep either the
        /// first or the last value seen. Always returns true: the outcome is read afterwards from
        /// the properties and the Get methods.
        /// </summary>
        public bool Validate()
        {
            foreach (PoliciesManager.PolicyData objPolicyData in policyList)
            {
                ValidatePolicy(objPolicyData);
            }

            return true;
        }

        /// <summary>
        /// Records each behavior parameter of an accepted policy. IDs 6 to 13 write the matching
        /// property, and any other ID is cast to a PolicyBehavior and filed per feature through
        /// CheckFeatureResult.
        /// </summary>
        private void ApplyPolicy(PoliciesManager.PolicyData objPolicyData, IEnumerable<PolicyFeatureParameter> policyFeatureParameterList)
        {
            foreach (PolicyBehaviorParameter policyBehaviorParameter in objPolicyData.ObjPolicy
                .PolicyBehaviorParameter)
            {
                switch (policyBehaviorParameter.PolicyBehaviorID)
                {
                    // The first StampLogon value is taken as is; a later one replaces it only if
                    // it comes from a lower Level, or from the same Level with a value that is not
                    // greater. Example: level 3 value 1, then level 3 value 0, gives 0; a level 5
                    // value is then ignored, and a level 2 value wins.
                    case 6:
                        if (StampLogon == -1)
                        {
                            _levelStampLogon = objPolicyData.Level;
                            StampLogon = policyBehaviorParameter.PolicyBehaviorValue;
                        }
                        else
                        {
                            if (objPolicyData.Level == _levelStampLogon)
                            {
                                if (StampLogon >= policyBehaviorParameter.PolicyBehaviorValue)
                                {
                                    _levelStampLogon = objPolicyData.Level;
                                    StampLogon = policyBehaviorParameter.PolicyBehaviorValue;
                                }
                            }
                            else
                            {
                                if (objPolicyData.Level <= _levelStampLogon)
                                {
                                    _levelStampLogon = objPolicyData.Level;
                                    StampLogon = policyBehaviorParameter.PolicyBehaviorValue;
                                }
                            }
                        }
                        break;
                    // Behaviors 7, 8 and 11 have no precedence rule: the value from the last
                    // accepted policy stands.
                    case 7:
                        AuditJobContent = policyBehaviorParameter.PolicyBehaviorValue;
                        break;
                    case 8:
                        ConvertToMono = policyBehaviorParameter.PolicyBehaviorValue;
                        break;
                    // ConvertToDuplex keeps being overwritten while it is not 0 (the starting -1
                    // lets the first value in), and once any policy sets it to 0, later values are
                    // ignored.
                    case 9:
                        if (ConvertToDuplex != 0)
                        {
                            ConvertToDuplex = policyBehaviorParameter.PolicyBehaviorValue;
                        }
                        break;
                    // StampLogonStatus follows the same level rule as StampLogon but uses its own
                    // level tracker.
                    case 10:
                        if (StampLogonStatus == -1)
                        {
                            _levelStampLogonStatus = objPolicyData.Level;
                            StampLogonStatus = policyBehaviorParameter.PolicyBehaviorValue;
                        }
                        else
                        {
                            if (objPolicyData.Level == _levelStampLogonStatus)
                            {
                                if (StampLogonStatus >= policyBehaviorParameter.PolicyBehaviorValue)
                                {
                                    _levelStampLogonStatus = objPolicyData.Level;
                                    StampLogonStatus = policyBehaviorParameter.PolicyBehaviorValue;
                                }
                            }
                            else
                            {
                                if (objPolicyData.Level < _levelStampLogonStatus)
                                {
                                    _levelStampLogonStatus = objPolicyData.Level;
                                    StampLogonStatus = policyBehaviorParameter.PolicyBehaviorValue;
                                }
                            }
                        }
                        break;
                    case 11:
                        AuditJobContentStatus = policyBehaviorParameter.PolicyBehaviorValue;
                        break;
                    // Once ConvertToMonoNotify is 0, only a value of 1 can replace it; each
                    // accepted write also stores the policy ID for GetFeaturesResult.
                    case 12:
                        if (ConvertToMonoNotify != 0 || policyBehaviorParameter.PolicyBehaviorValue == 1)
                        {
                            _policyId = policyBehaviorParameter.PolicyID;
                            ConvertToMonoNotify = policyBehaviorParameter.PolicyBehaviorValue;

                        }
                        break;
                    // ConvertToDuplexNotify locks at 0 the same way ConvertToDuplex does, and
                    // records the policy ID on each accepted write.
                    case 13:
                        if (ConvertToDuplexNotify != 0)
                        {
                            _policyId = policyBehaviorParameter.PolicyID;
                            ConvertToDuplexNotify = policyBehaviorParameter.PolicyBehaviorValue;
                        }
                        break;
                    // When the policy has no feature parameters, the behavior is filed under
                    // feature 0; otherwise it is filed once for each parameter's feature ID, which
                    // CheckFeatureResult may remap.
                    default:
                        var enumPolicyBehavior = (PolicyBehavior)policyBehaviorParameter.PolicyBehaviorID;
                        if (policyFeatureParameterList.Count() == 0)
                            CheckFeatureResult(0, enumPolicyBehavior, objPolicyData);
                        else
                        {
                            foreach (var policyFeatureParameter in policyFeatureParameterList)
                            {
                                CheckFeatureResult(policyFeatureParameter.PolicyFeatureID, enumPolicyBehavior,
                                    objPolicyData);
                            }
                        }

                        break;
                }
            }
        }

        /// <summary>
        /// Outcome for one feature key: the winning behavior, the policy and level it came from,
        /// and that policy's message.
        /// </summary>
        public struct FeatureResult
        {
            public PolicyBehavior behavior;
            public int policyId;
            public int featureId;
            public string policyMessage;
            public int level;

            /// <summary>
            /// Text form of the behavior; Allow and any value outside the enum also give "allowed".
            /// </summary>
            public string FeatureBehavior {
                get
                {

                    switch (behavior)
                    {
                        case PolicyBehavior.AllowOnly:
                            return "allowed";
                        case PolicyBehavior.Alert:
                            return "warning";
                        case PolicyBehavior.Deny:
                            return "denied";
                        case PolicyBehavior.Notify:
                            return "notify";
                    }

                    return "allowed";

                }
            }
        }

        /// <summary>
        /// Holds one winning result per feature key; it is filled during Validate and read by the
        /// Get methods.
        /// </summary>
        private Dictionary<int, FeatureResult> featureList;

        /// <summary>
        /// Builds a result from the policy and merges it into featureList under a key that depends
        /// on the policy's job type and, for key 6, on the value of its first parameter.
        /// </summary>
        private void CheckFeatureResult(int featureID, PolicyBehavior objPolicyBehavior,
            PoliciesManager.PolicyData objPolicyData)
        {
            var objFeatureResult = new FeatureResult
            {
                behavior = objPolicyBehavior,
                policyMessage = objPolicyData.ObjPolicy.PolicyMessage.MessageText,
                policyId = objPolicyData.ObjPolicy.PolicyID
            };

            // Policies of job type 4 are always filed under key 20, which GetAllowScanner reads,
            // and those of job type 5 under key 10, which GetAllowFaxSend reads, whichever feature
            // triggered them.
            switch (objPolicyData.ObjPolicy.JobTypeID)
            {
                case 4:
                    objFeatureResult.featureId = 20;
                    featureID = 20;
                    break;
                case 5:
                    objFeatureResult.featureId = 10;
                    featureID = 10;
                    break;
                default:
                    objFeatureResult.featureId = featureID;
                    break;
            }

            // For key 6, the first feature parameter of the policy decides: a value of "0" moves
            // the entry to key 13, which GetMonoLimit reads; any other value keeps it at 6 for
            // GetColorLimit.
            if (featureID == 6)
            {
                var duplex = CacheRepositoryIoC.GetInstance().Get<IRepositorioPolicyFeatureParameter>().RetrieveAllByPolicyId(objPolicyData.ObjPolicy.PolicyID);
                if (duplex[0].Value.Equals(@"0"))
                {
                    objFeatureResult.featureId = 13;
                    featureID = 13;
                }
            }

            objFeatureResult.level = objPolicyData.Level;

            //Set target behavior
            if (!featureList.ContainsKey(featureID))
                 featureList.Add(featureID, objFeatureResult);
            else
            {
                // An existing entry is replaced by a stronger behavior or by a lower Level.
                // Example: Notify at level 2, then Deny at level 2, gives Deny; Deny at level 3,
                // then Allow at level 1, gives Allow.
                if (featureList[featureID].behavior < objPolicyBehavior ||
                    featureList[featureID].level > objPolicyData.Level)
                    featureList[featureID] = objFeatureResult;
            }

            //Check lower behavior and remove it
            foreach (var item in featureList.ToList())
            {
                // Walks a snapshot of the dictionary, so every entry is checked while entries
                // are removed from it.
                // A lower-level policy with a weaker behavior removes stronger entries from higher
                // levels, or takes over its own feature's entry.
                if (objPolicyData.Level < item.Value.level && objPolicyBehavior < item.Value.behavior)
                {
                    if (item.Key == featureID)
                        featureList[item.Key] = objFeatureResult;
                    else
                        featureList.Remove(item.Key);
                }
            }
        }

        /// <summary>
        /// Returns true without applying anything when the policy's billing or job type does not
        /// fit. Otherwise the parameters are evaluated from left to right: the first one seeds
        /// ExpressionManager, and later ones join with And for operator 1 or Or for operator 2,
        /// while any other operator drops its result. A policy with no parameters always applies.
        /// </summary>
        private bool ValidatePolicy(PoliciesManager.PolicyData objPolicyData)
        {
            if (!ValidatePolicyToJob(objPolicyData.ObjPolicy))
                return true;

            IEnumerable<PolicyFeatureParameter> policyFeatureParameterList =
                CacheRepositoryIoC.GetInstance().Get<IRepositorioPolicyFeatureParameter>().RetrieveAllByPolicyId(objPolicyData.ObjPolicy.PolicyID);
            var expressionResult = true;

            if (policyFeatureParameterList.Count() > 0)
            {
                var expression = new ExpressionManager();
                expression.First(ValidateFeature(policyFeatureParameterList.First()));

                foreach (PolicyFeatureParameter objPolicyFeatureParameter in policyFeatureParameterList.Skip(1))
                {
                    bool featureResult = ValidateFeature(objPolicyFeatureParameter);

                    switch (objPolicyFeatureParameter.OperatorType)
                    {
                        case 1:
                            expression.And(featureResult);
                            break;
                        case 2:
                            expression.Or(featureResult);
                            break;
                    }
                }

                expressionResult = expression.Process();
            }

            if (expressionResult)
            {
                // The parameters are passed on so that the remaining behaviors can be filed per
                // feature.
                ApplyPolicy(objPolicyData, policyFeatureParameterList);
            }

            return expressionResult;
        }

        private bool ValidateExpression(int operatorType, bool featureResult)
        {
            if (featureResult)
                return true;

            return operatorType == 2;
        }

        /// <summary>
        /// Creates the feature from its parameter through IFeature.CreateFeature and always
        /// processes it with a null user.
        /// </summary>
        private bool ValidateFeature(PolicyFeatureParameter objPolicyFeatureParameter)
        {
            IFeature objFeature = IFeature.CreateFeature(objPolicyFeatureParameter);

            // Without a job, only a fixed set of checks can pass: time and day-of-week features on
            // policies of job types 2, 4 and 5 are processed with a null job, and color and duplex
            // parameters on job type 2 are judged by their value alone; every other feature fails.
            if (objJob == null)
            {
                //copy
                if (objFeature is TimesFeature && objPolicyFeatureParameter.Policy.JobTypeID == 2)
                    return objFeature.Process(objJob, null);
                if (objFeature is DayOfWeekFeature && objPolicyFeatureParameter.Policy.JobTypeID == 2)
                    return objFeature.Process(objJob, null);

                //scan
                if (objFeature is TimesFeature && objPolicyFeatureParameter.Policy.JobTypeID == 4)
                    return objFeature.Process(objJob, null);
                if (objFeature is DayOfWeekFeature && objPolicyFeatureParameter.Policy.JobTypeID == 4)
                    return objFeature.Process(objJob, null);

                //fax
                if (objFeature is DayOfWeekFeature && objPolicyFeatureParameter.Policy.JobTypeID == 5)
                    return objFeature.Process(objJob, null);
                if (objFeature is TimesFeature && objPolicyFeatureParameter.Policy.JobTypeID == 5)
                    return objFeature.Process(objJob, null);

                //copy color / or b&w
                if (objFeature is ColorFeature && objPolicyFeatureParameter.Policy.JobTypeID == 2)
                {
                    if (objPolicyFeatureParameter.Value.Equals("1") || objPolicyFeatureParameter.Value.Equals("0"))
                        return true;
                }
                
                //copy duplex
                if (objFeature is DuplexFeature && objPolicyFeatureParameter.Policy.JobTypeID == 2)
                {
                    if (objPolicyFeatureParameter.Value.Equals("1"))
                        return true;
                }

                return false;
            }

            return objFeature.Process(objJob, null);

        }

        /// <summary>
        /// A policy fits only when both its billing type and its job type match.
        /// </summary>
        private bool ValidatePolicyToJob(Policy objPolicy)
        {
            return ValidateJobFinality(objPolicy.PolicyType) && ValidateJobType(objPolicy.JobTypeID);
        }

        /// <summary>
        /// Jobs of type 4 or 5 accept policies of every job type, and so does a _checkpolices value
        /// of 1; in all other cases the two types must be equal.
        /// </summary>
        private bool ValidateJobType(int policyJobTypeID)
        {
            return (jobType == policyJobTypeID) || jobType == 4 || jobType == 5 || _checkpolices == 1;
        }

        /// <summary>
        /// Policy type 0 fits any billing target. Otherwise "private" maps to 1 and "corporate" or
        /// "account" to 2, ignoring case, and any other target maps to 0, so it fits only type-0
        /// policies. Example: target "Account" with policy type 2 fits.
        /// </summary>
        private bool ValidateJobFinality(int policyType)
        {
            if (policyType == 0)
                return true;

            int targetPolicyType = 0;

            if (targetBilling.Equals("private", StringComparison.CurrentCultureIgnoreCase))
                targetPolicyType = 1;

            if (targetBilling.Equals("corporate", StringComparison.CurrentCultureIgnoreCase)
                || targetBilling.Equals("account", StringComparison.CurrentCultureIgnoreCase))
                targetPolicyType = 2;

            return policyType == targetPolicyType;
        }

        /// <summary>
        /// Maps the job's type name, ignoring case; an unrecognized name gives 0, which matches
        /// only policies of job type 0 unless _checkpolices is 1.
        /// </summary>
        private int GetJobType(string strJobType)
        {
            if (strJobType.Equals("print", StringComparison.CurrentCultureIgnoreCase))
                return 1;

            if (strJobType.Equals("scan", StringComparison.CurrentCultureIgnoreCase))
                return 4;

            if (strJobType.Equals("fax", StringComparison.CurrentCultureIgnoreCase))
                return 5;

            if (strJobType.Equals("copy", StringComparison.CurrentCultureIgnoreCase))
                return 2;

            return 0;
        }

        /// <summary>
        /// Returns the strongest behavior across all features. The Where filter compares each entry
        /// against ret as ret is updated, so an entry must beat the best so far, and on a tie the
        /// first one enumerated is kept. With no entry above Allow, the result is an empty Allow
        /// whose policy ID comes from _policyId.
        /// </summary>
        public FeatureResult GetFeaturesResult()
        {
            var ret = new FeatureResult();
            ret.behavior = PolicyBehavior.Allow;
            foreach (var item in featureList.Where(objFeatureResult => objFeatureResult.Value.behavior > ret.behavior))
            {
                ret = item.Value;
            }

            if (ret.policyId == 0)
                ret.policyId = _policyId;

            return ret;
        }

        /// <summary>
        /// The dictionary holds at most one key-5 entry, so this reports whether that entry is
        /// Notify, Alert or Deny, and copies its message even when the answer is false; with no
        /// entry it returns false and leaves message unchanged.
        /// </summary>
        public bool GetDuplexLimit(ref string message)
        {
            foreach (KeyValuePair<int, FeatureResult> result in featureList.Where(objFeatureResult => objFeatureResult.Key == 5))
            {
                message = result.Value.policyMessage;
                switch (result.Value.behavior)
                {
                    case PolicyBehavior.Allow:
                    case PolicyBehavior.AllowOnly:
                        return false;
                    case PolicyBehavior.Notify:
                    case PolicyBehavior.Alert:
                    case PolicyBehavior.Deny:
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Same rule for key 13, which also receives the key-6 entries that CheckFeatureResult
        /// remaps.
        /// </summary>
        public bool GetMonoLimit(ref string message)
        {
            foreach (var result in featureList.Where(objFeatureResult => objFeatureResult.Key == 13))
            {
                message = result.Value.policyMessage;
                switch (result.Value.behavior)
                {
                    case PolicyBehavior.Allow:
                    case PolicyBehavior.AllowOnly:
                        return false;
                    case PolicyBehavior.Notify:
                    case PolicyBehavior.Alert:
                    case PolicyBehavior.Deny:
                        return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Same rule for key 6, which keeps only the entries that were not remapped to 13.
        /// </summary>
        public bool GetColorLimit(ref string message)
        {
            foreach (var result in featureList.Where(objFeatureResult => objFeatureResult.Key == 6))
            {
                message = result.Value.policyMessage;
                switch (result.Value.behavior)
                {
                    case PolicyBehavior.Allow:
                    case PolicyBehavior.AllowOnly:
                        return false;
                    case PolicyBehavior.Notify:
                    case PolicyBehavior.Alert:
                    case PolicyBehavior.Deny:
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Only when some policy in the list has exactly this job type, scans the entries outside
        /// keys 13, 6, 5, 10 and 20. The filter reads the local behavior as it rises, and each
        /// candidate's policy is reloaded from the repository to confirm its job type, so the
        /// strongest matching entry supplies both behavior and message. Only Deny gives false.
        /// </summary>
        public bool GetAllowedCopy(ref string message)
        {
            var behavior = PolicyBehavior.Allow;
            var containsPolicyType = false;

            foreach (PoliciesManager.PolicyData policyData in policyList.Where(policyData => policyData.ObjPolicy.JobTypeID == jobType))
            {
                containsPolicyType = true;
            }

            if (containsPolicyType)
            {
                foreach (
                    var result in
                        featureList.Where(objFeatureResult => objFeatureResult.Key != 13 && objFeatureResult.Key != 6 && objFeatureResult.Key != 5 && objFeatureResult.Key != 10 && objFeatureResult.Key != 20)
                            .Where(objFeatureResult => objFeatureResult.Value.behavior > behavior))
                {
                    if (
                        CacheRepositoryIoC.GetInstance().Get<IRepositorioPolicy>().Retrieve(result.Value.policyId).JobTypeID ==
                        jobType)
                    {
                        message = result.Value.policyMessage;
                        behavior = result.Value.behavior;
                    }
                }
            }

            if (behavior == PolicyBehavior.Deny)
                return false;

            return true;
        }

        /// <summary>
        /// True when there is no key-10 entry or its behavior is at most Allow; AllowOnly, Notify,
        /// Alert and Deny all block.
        /// </summary>
        public bool GetAllowFaxSend()
        {
            var behavior = PolicyBehavior.Allow;

            return
                featureList.Where(objFeatureResult => objFeatureResult.Key == 10)
                    .All(objFeatureResult => objFeatureResult.Value.behavior <= behavior);
        }

        /// <summary>
        /// Same test for key 20, where CheckFeatureResult files policies of job type 4.
        /// </summary>
        public bool GetAllowScanner()
        {
            var behavior = PolicyBehavior.Allow;

            return
                featureList.Where(objFeatureResult => objFeatureResult.Key == 20)
                    .All(objFeatureResult => objFeatureResult.Value.behavior <= behavior);
        }

    }
}
