/*
 * Flattens a 360 policy's job filter, a singly linked chain of filter rules, into an ordered list
 * of legacy feature parameters. The public entry point handles the first rule. A recursive helper
 * then walks the NextFilterRule links, numbering each rule's Order from 1 upward. It also tags
 * each rule with the combination operator that joined it to the rule before. Private helpers
 * translate a rule's subclass, comparison operator and combination operator into legacy integer
 * codes, each falling back to 0 for anything unrecognized.
 */
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.PoliciesModule.PolicyModule;
using JalvaTec.tormeTro.Host._360.Domain.PoliciesModule;
using JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.PolicyFiltersModule.PolicyFilterRulesModule;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.PoliciesModule.PolicyFeaturesModule
{
    public static class PolicyFeaturesExtensions
    {

        #region FIELDS

        /// <summary>
        /// Combination codes go into OperatorType; NONE (0) is also the fallback return of the
        /// other two parsers.
        /// </summary>
        private const int POLICY_FILTER_RULE_COMBINATION_OPERATOR_AND = 1;
        private const int POLICY_FILTER_RULE_COMBINATION_OPERATOR_OR = 2;
        private const int POLICY_FILTER_RULE_COMBINATION_OPERATOR_NONE = 0;

        /// <summary>
        /// Feature IDs chosen by the rule's runtime type in ParsePolicyFilterRuleType.
        /// </summary>
        private const int POLICY_FILTER_RULE_TYPE_TITLE = 1;
        private const int POLICY_FILTER_RULE_TYPE_PRINTAPPLICATION = 2;
        private const int POLICY_FILTER_RULE_TYPE_TOTALPAGES = 3;
        private const int POLICY_FILTER_RULE_TYPE_DUPLEX = 5;
        private const int POLICY_FILTER_RULE_TYPE_COLOR = 6;
        private const int POLICY_FILTER_RULE_TYPE_PAPERSIZE = 7;
        private const int POLICY_FILTER_RULE_TYPE_PRINTQUALITY = 8;
        private const int POLICY_FILTER_RULE_TYPE_TIMEOFDAY = 9;
        private const int POLICY_FILTER_RULE_TYPE_FILESIZE = 10;
        private const int POLICY_FILTER_RULE_TYPE_COST = 11;
        private const int POLICY_FILTER_RULE_TYPE_DAYOFWEEK = 12;

        /// <summary>
        /// Comparison codes written to PolicyCompareTypeID.
        /// </summary>
        private const int POLICY_FILTER_RULE_OPERATOR_CONTAINS = 1;
        private const int POLICY_FILTER_RULE_OPERATOR_EQUALS = 2;
        private const int POLICY_FILTER_RULE_OPERATOR_DIFFERENT = 3;
        private const int POLICY_FILTER_RULE_OPERATOR_GREATERTHAN = 4;
        private const int POLICY_FILTER_RULE_OPERATOR_GREATERTHAOREQUALS = 5;
        private const int POLICY_FILTER_RULE_OPERATOR_LESSTHAN = 6;
        private const int POLICY_FILTER_RULE_OPERATOR_LESSTHANOREQUALS = 7;
        private const int POLICY_FILTER_RULE_OPERATOR_INTERVAL = 8;

        #endregion


        /// <summary>
        /// Returns an empty list both for policies applied to all jobs and for filters with no
        /// PolicyFilterRuleID, so callers cannot tell these cases apart from the result.
        /// </summary>
        public static List<PolicyFeatureParameter> AsLegacyPolicyFeatureParameters(this JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.Policy policyToParse)
        {
            var parsedPolicyFeatureParameters = new List<PolicyFeatureParameter>();

            //Policy set to apply for all jobs
            if (policyToParse.JobFilter.ApplyToAllJobs)
                return parsedPolicyFeatureParameters;

            if (policyToParse.JobFilter.PolicyFilterRuleID.HasValue)
            {
                // The first rule has no predecessor, so it always gets combination operator 0 and
                // order 1.
                var order = 1;
                var parsedPolicyFeatureParameter = policyToParse.JobFilter.Rule.AsLegacyPolicyFeatureParameter(policyToParse, POLICY_FILTER_RULE_COMBINATION_OPERATOR_NONE, order);
                parsedPolicyFeatureParameters.Add(parsedPolicyFeatureParameter);

                // The operator stored on a rule describes how the next rule joins it, so it is
                // parsed here and attached to the next rule's parameter, not to this one.
                if (policyToParse.JobFilter.Rule.NextFilterRuleID.HasValue)
                {
                    order++;
                    var nextPolicyNextOperator = ParseNextFilterRuleOperator(policyToParse.JobFilter.Rule.NextFilterRuleOperator);
                    ParseNextPolicyFilterRule(parsedPolicyFeatureParameters, policyToParse.JobFilter.Rule.NextFilterRule, policyToParse, nextPolicyNextOperator, order);
                }
            }

            return parsedPolicyFeatureParameters;
        }

        /// <summary>
        /// Each parameter gets its own AsLegacyPolicy() result for the owning policy plus the
        /// rule's raw ComparisonValue; the defaults suit a lone first rule.
        /// </summary>
        public static PolicyFeatureParameter AsLegacyPolicyFeatureParameter(this PolicyFilterRule policyFilterRuleToParse, JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.Policy policy, int nextFilterRuleOperator = POLICY_FILTER_RULE_COMBINATION_OPERATOR_NONE, int order = 1)
        {
            return new PolicyFeatureParameter()
            {
                Policy = policy.AsLegacyPolicy(),
                Value = policyFilterRuleToParse.ComparisonValue,
                PolicyFeatureID = ParsePolicyFilterRuleType(policyFilterRuleToParse),
                PolicyCompareTypeID = ParsePolicyFilterRuleOperator(policyFilterRuleToParse.Operator),
                OperatorType = nextFilterRuleOperator,
                Order = order
            };
        }

        /// <summary>
        /// Recursion depth equals the chain length. Example: Title joined by And to TotalPages,
        /// joined by Or to Color, yields (feature 1, operator 0, order 1), (3, 1, 2), (6, 2, 3).
        /// </summary>
        private static void ParseNextPolicyFilterRule(List<PolicyFeatureParameter> parsedPolicyFeatureParameters, PolicyFilterRule nextFilterRule, JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.Policy policy, int nextOperator, int order)
        {
            parsedPolicyFeatureParameters.Add(nextFilterRule.AsLegacyPolicyFeatureParameter(policy, nextOperator, order));

            if (nextFilterRule.NextFilterRuleID.HasValue)
            {
                order++;
                nextOperator = ParseNextFilterRuleOperator(nextFilterRule.NextFilterRuleOperator);
                ParseNextPolicyFilterRule(parsedPolicyFeatureParameters, nextFilterRule.NextFilterRule, policy, nextOperator, order);
            }
        }

        /// <summary>
        /// Unmapped operators return 0, which no comparison constant uses.
        /// </summary>
        private static int ParsePolicyFilterRuleOperator(PolicyFilterRuleOperator policyFilterRuleOperator)
        {
            switch (policyFilterRuleOperator)
            {
                case PolicyFilterRuleOperator.Contains:
                    return POLICY_FILTER_RULE_OPERATOR_CONTAINS;
                case PolicyFilterRuleOperator.Equals:
                    return POLICY_FILTER_RULE_OPERATOR_EQUALS;
                case PolicyFilterRuleOperator.Different:
                    return POLICY_FILTER_RULE_OPERATOR_DIFFERENT;
                case PolicyFilterRuleOperator.GreaterThan:
                    return POLICY_FILTER_RULE_OPERATOR_GREATERTHAN;
                case PolicyFilterRuleOperator.GreaterThanOrEqual:
                    return POLICY_FILTER_RULE_OPERATOR_GREATERTHAOREQUALS;
                case PolicyFilterRuleOperator.LessThan:
                    return POLICY_FILTER_RULE_OPERATOR_LESSTHAN;
                case PolicyFilterRuleOperator.LessThanOrEqual:
                    return POLICY_FILTER_RULE_OPERATOR_LESSTHANOREQUALS;
                case PolicyFilterRuleOperator.Interval:
                    return POLICY_FILTER_RULE_OPERATOR_INTERVAL;
                default:
                    return POLICY_FILTER_RULE_COMBINATION_OPERATOR_NONE;
            }
        }

        /// <summary>
        /// The first matching is check wins, so the order of these tests decides the ID for any
        /// rule that matches more than one type; unknown rule types get 0.
        /// </summary>
        private static int ParsePolicyFilterRuleType(PolicyFilterRule policyFilterRuleToParse)
        {
            if (policyFilterRuleToParse is TitlePolicyFilterRule)
                return POLICY_FILTER_RULE_TYPE_TITLE;

            if (policyFilterRuleToParse is PrintApplicationPolicyFilterRule)
                return POLICY_FILTER_RULE_TYPE_PRINTAPPLICATION;

            if (policyFilterRuleToParse is TotalPagesPolicyFilterRule)
                return POLICY_FILTER_RULE_TYPE_TOTALPAGES;

            if (policyFilterRuleToParse is DuplexPolicyFilterRule)
                return POLICY_FILTER_RULE_TYPE_DUPLEX;

            if (policyFilterRuleToParse is ColorPolicyFilterRule)
                return POLICY_FILTER_RULE_TYPE_COLOR;

            if (policyFilterRuleToParse is PaperSizePolicyFilterRule)
                return POLICY_FILTER_RULE_TYPE_PAPERSIZE;

            if (policyFilterRuleToParse is PrintQualityPolicyFilterRule)
                return POLICY_FILTER_RULE_TYPE_PRINTQUALITY;

            if (policyFilterRuleToParse is TimeOfDayPolicyFilterRule)
                return POLICY_FILTER_RULE_TYPE_TIMEOFDAY;

            if (policyFilterRuleToParse is FileSizePolicyFilterRule)
                return POLICY_FILTER_RULE_TYPE_FILESIZE;

            if (policyFilterRuleToParse is CostPolicyFilterRule)
                return POLICY_FILTER_RULE_TYPE_COST;

            if (policyFilterRuleToParse is DayOfWeekPolicyFilterRule)
                return POLICY_FILTER_RULE_TYPE_DAYOFWEEK;

            return POLICY_FILTER_RULE_COMBINATION_OPERATOR_NONE;
        }
         
        /// <summary>
        /// Only And and Or map to nonzero codes; anything else becomes 0.
        /// </summary>
        private static int ParseNextFilterRuleOperator(PolicyFilterRuleCombinationOperator nextFilterRuleOperator)
        {
            switch (nextFilterRuleOperator)
            {
                case PolicyFilterRuleCombinationOperator.And:
                    return POLICY_FILTER_RULE_COMBINATION_OPERATOR_AND;
                case PolicyFilterRuleCombinationOperator.Or:
                    return POLICY_FILTER_RULE_COMBINATION_OPERATOR_OR;
                default:
                    return POLICY_FILTER_RULE_COMBINATION_OPERATOR_NONE;
            }
        }
    }
}
