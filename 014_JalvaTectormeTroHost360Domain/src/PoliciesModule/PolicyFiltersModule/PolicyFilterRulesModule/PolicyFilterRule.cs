/*
 * Base class for a filter rule that tests one property of a Job. Each rule carries an operator and
 * a string comparison value. It may link to a next rule through a combination operator, forming a
 * chain. Subclasses implement ProcessRule, several of them through the shared numeric comparison,
 * and IsEqual compares whole chains.
 */
using System;
using System.Globalization;
using JalvaTec.tormeTro.Host._360.Domain.JobsModule;

namespace JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.PolicyFiltersModule.PolicyFilterRulesModule
{
    public abstract class PolicyFilterRule
    {
        public int PolicyFilterRuleID { get; set; }
        public PolicyFilterRuleOperator Operator { get; set; }
        public virtual String ComparisonValue { get; set; }
        public int? NextFilterRuleID { get; set; }


        private PolicyFilterRule _nextFilterRule;

        /// <summary>
        /// Keeps NextFilterRuleID in step with the linked rule's ID at assignment, and null clears
        /// it.
        /// </summary>
        public PolicyFilterRule NextFilterRule
        {
            get { return _nextFilterRule; }
            set
            {
                if (value != null)
                {
                    NextFilterRuleID = value.PolicyFilterRuleID;
                }else
                {
                    NextFilterRuleID = null;
                }
                _nextFilterRule = value;
            }
        }

        public PolicyFilterRuleCombinationOperator NextFilterRuleOperator { get; set; }

        /// <summary>
        /// Passes 0 as both bounds, so with the Interval operator only a job value of 0 matches.
        /// </summary>
        protected bool GetRuleOperationResult(Decimal jobValue)
        {
            return GetRuleOperationResult(jobValue, Decimal.Zero, Decimal.Zero);
        }

        protected bool GetRuleOperationResult(Decimal jobValue, Decimal minValue, Decimal maxValue)
        {
            Decimal comparisonValue = default(Decimal);

            // Interval takes its bounds from the arguments. For every other operator,
            // ComparisonValue is parsed as one invariant-culture decimal, for example "2.5".
            if (Operator != PolicyFilterRuleOperator.Interval)
                comparisonValue = Convert.ToDecimal(ComparisonValue, CultureInfo.InvariantCulture);
            
            switch (Operator)
            {
                case PolicyFilterRuleOperator.Equals:
                    return jobValue == comparisonValue;
                case PolicyFilterRuleOperator.Different:
                    return jobValue != comparisonValue;
                case PolicyFilterRuleOperator.GreaterThan:
                    return jobValue > comparisonValue;
                case PolicyFilterRuleOperator.GreaterThanOrEqual:
                    return jobValue >= comparisonValue;
                case PolicyFilterRuleOperator.LessThan:
                    return jobValue < comparisonValue;
                case PolicyFilterRuleOperator.LessThanOrEqual:
                    return jobValue <= comparisonValue;
                case PolicyFilterRuleOperator.Interval:
                    // Both bounds are inclusive: min 5 and max 10 match 5, 7 and 10 but not 11.
                    return (minValue <= jobValue) && (maxValue >= jobValue);
                // Contains and any unlisted operator value end here and never match.
                default:
                    return false;
            }
        }

        protected abstract bool ProcessRule(Job job);

        /// <summary>
        /// Rule IDs are ignored. The runtime type must match exactly, and the comparison text
        /// compares case-insensitively. The check then recurses down the NextFilterRule chain, so
        /// both chains must also end at the same depth.
        /// </summary>
        public bool IsEqual(PolicyFilterRule filterRule)
        {
            return filterRule != null
                   && filterRule.GetType() == GetType()

                   && Operator == filterRule.Operator
                   && String.Equals(ComparisonValue, filterRule.ComparisonValue, StringComparison.InvariantCultureIgnoreCase)
                   && NextFilterRuleOperator == filterRule.NextFilterRuleOperator

                   && (NextFilterRule == null && filterRule.NextFilterRule == null 
                    || NextFilterRule != null && NextFilterRule.IsEqual(filterRule.NextFilterRule));
        }
    }
}
