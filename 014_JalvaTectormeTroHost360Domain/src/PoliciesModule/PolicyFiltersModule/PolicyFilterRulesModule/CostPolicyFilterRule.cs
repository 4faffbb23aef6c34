/*
 * Tests a job's CurrentCost either against a single value or, for Interval, against bounds parsed
 * from the comparison value.
 */
using System;
using System.Globalization;
using JalvaTec.tormeTro.Host._360.Domain.JobsModule;

namespace JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.PolicyFiltersModule.PolicyFilterRulesModule
{
    public class CostPolicyFilterRule : PolicyFilterRule
    {
        public decimal MaxValue { get; set; }
        public decimal MinValue { get; set; }


        /// <summary>
        /// A value like "0.50¬2.00" is split on '¬' and parsed with invariant culture into MinValue
        /// 0.50 and MaxValue 2.00. A blank or null value resets both to 0. The raw text is stored
        /// in every case.
        /// </summary>
        public override string ComparisonValue
        {
            get { return base.ComparisonValue; }
            set
            {
                if (!String.IsNullOrWhiteSpace(value))
                {
                    String[] values = value.Split('¬');
                    if (values.Length == 2)
                    {
                        MinValue = Decimal.Parse(values[0], CultureInfo.InvariantCulture);
                        MaxValue = Decimal.Parse(values[1], CultureInfo.InvariantCulture);
                    }
                }
                else
                {
                    MaxValue = Decimal.Zero;
                    MinValue = Decimal.Zero;
                }
                base.ComparisonValue = value;
            }
        }


        /// <summary>
        /// For operators other than Interval, the base class parses the whole ComparisonValue as
        /// one decimal.
        /// </summary>
        protected override bool ProcessRule(Job job)
        {
            return GetRuleOperationResult(job.CurrentCost, MinValue, MaxValue);
        }
    }
}
