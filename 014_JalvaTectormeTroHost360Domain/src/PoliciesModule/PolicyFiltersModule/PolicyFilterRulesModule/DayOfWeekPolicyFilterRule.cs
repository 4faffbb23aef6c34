/*
 * Tests the current local day of the week; the job passed in is not read. Non-interval operators
 * compare the day as a number against the comparison value. Interval checks a day range parsed
 * from the comparison value, and that range may wrap past Saturday.
 */
using System;
using JalvaTec.tormeTro.Host._360.Domain.JobsModule;

namespace JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.PolicyFiltersModule.PolicyFilterRulesModule
{
    public class DayOfWeekPolicyFilterRule : PolicyFilterRule
    {
        public DayOfWeek MinDay { get; set; }
        public DayOfWeek MaxDay { get; set; }


        /// <summary>
        /// Text like "1¬5" yields MinDay Monday and MaxDay Friday, using the DayOfWeek numbering
        /// where Sunday is 0. A blank or null value resets both to Sunday.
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
                        MinDay = (DayOfWeek)(Int32.Parse(values[0]));
                        MaxDay = (DayOfWeek)(Int32.Parse(values[1]));
                    }
                }
                else
                {
                    MinDay = DayOfWeek.Sunday;
                    MaxDay = DayOfWeek.Sunday;
                }
                base.ComparisonValue = value;
            }
        }


        protected override bool ProcessRule(Job job)
        {
            // Non-interval operators compare today's number with the comparison value, so Equals
            // "0" matches on Sundays.
            if (Operator != PolicyFilterRuleOperator.Interval)
                return GetRuleOperationResult((Int32)(DateTime.Now.DayOfWeek));
            else
            {
                // When MinDay is not after MaxDay the range lies inside one week, bounds included,
                // so equal days match that day alone.
                if (MinDay <= MaxDay)
                {
                    // Example: "1¬5" on Wednesday (3) gives 1 <= 3 and 5 >= 3, so it matches. On
                    // Saturday (6) it does not match.
                    if (MinDay <= DateTime.Now.DayOfWeek)
                    {
                        if (MaxDay >= DateTime.Now.DayOfWeek)
                            return true;
                        else
                            return false;
                    }
                    else
                        return false;
                }
                else
                {
                    // Otherwise the range wraps past Saturday: "5¬1" matches Friday, Saturday,
                    // Sunday and Monday.
                    if (MinDay <= DateTime.Now.DayOfWeek)
                        return true;
                    else
                    {
                        // Example: "5¬1" on Tuesday (2) fails both 5 <= 2 and 1 >= 2, so it does
                        // not match.
                        if (MaxDay >= DateTime.Now.DayOfWeek)
                            return true;
                        else
                            return false;
                    }
                }
            }
        }
    }
}
