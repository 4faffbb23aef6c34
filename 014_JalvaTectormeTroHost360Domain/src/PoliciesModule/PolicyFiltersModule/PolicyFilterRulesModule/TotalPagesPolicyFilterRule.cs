/*
 * Compares a job's page total including copies with a single value or, for Interval, a range.
 */
using System;
using JalvaTec.tormeTro.Host._360.Domain.JobsModule;

namespace JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.PolicyFiltersModule.PolicyFilterRulesModule
{
    public class TotalPagesPolicyFilterRule : PolicyFilterRule
    {
        public Int32 MaxValue { get; set; }
        public Int32 MinValue { get; set; }


        /// <summary>
        /// Text "10¬25" gives MinValue 10 and MaxValue 25, parsed with Int32.Parse. A blank or null
        /// value resets both to 0.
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
                        MinValue = Int32.Parse(values[0]);
                        MaxValue = Int32.Parse(values[1]);
                    }
                }
                else
                {
                    MinValue = MaxValue = 0;
                }
                base.ComparisonValue = value;
            }
        }


        protected override bool ProcessRule(Job job)
        {
            // Example: 3 color and 7 mono pages with 2 copies give 20, which lies within 10..25
            // under Interval. Other operators parse the whole comparison value as one decimal.
            return GetRuleOperationResult(job.TotalPagesIncludingCopies, MinValue, MaxValue);
        }
    }
}
