/*
 * Tests the current local time of day; the job passed in is not read. The range comes from the
 * comparison value, and only the Interval operator can match.
 */
using System;
using System.Globalization;
using JalvaTec.tormeTro.Host._360.Domain.JobsModule;

namespace JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.PolicyFiltersModule.PolicyFilterRulesModule
{      
    public class TimeOfDayPolicyFilterRule : PolicyFilterRule
    {
        public DateTime MinTime { get; set; }
        public DateTime MaxTime { get; set; }


        /// <summary>
        /// Text like "22:00¬06:00" is split on '¬' and parsed with invariant culture. Only the time
        /// parts are used later; the date parts are ignored. A blank or null value resets both
        /// bounds to the default DateTime.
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
                        MinTime = DateTime.Parse(values[0], CultureInfo.InvariantCulture);
                        MaxTime = DateTime.Parse(values[1], CultureInfo.InvariantCulture);
                    }
                }
                else
                {
                    MaxTime = MinTime = default(DateTime);
                }
                base.ComparisonValue = value;
            }
        }


        protected override bool ProcessRule(Job job)
        {
            if(Operator == PolicyFilterRuleOperator.Interval)
            {
                // Compares only the time of day against the stored bounds, both inclusive; a range
                // whose minimum is later than its maximum crosses midnight.
                TimeSpan now = DateTime.Now.TimeOfDay;
                // Example: with 22:00 to 06:00, both 23:30 and 05:00 match, while 12:00 does not.
                if (MinTime.TimeOfDay > MaxTime.TimeOfDay)
                    return now >= MinTime.TimeOfDay || now <= MaxTime.TimeOfDay;
                // Same-day range: 08:00 to 18:00 matches any time from 08:00 through 18:00,
                // inclusive.
                if (now.CompareTo(MinTime.TimeOfDay) >= 0)
                {
                    if (now.CompareTo(MaxTime.TimeOfDay) <= 0)
                        return true;
                    else
                        return false;
                }
                else
                    return false;
            }
            // Every operator other than Interval returns false.
            return false;
        }

    }
}
