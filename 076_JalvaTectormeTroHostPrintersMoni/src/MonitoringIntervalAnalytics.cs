/*
 * Decides whether a monitoring pass may run now by testing the current local time against the
 * stored monitoring intervals. CheckMonitorationsIntervals reads the list from
 * HostMonitorationInterval, maps each entry's day code to one of three private checks, and stops
 * at the first entry that matches. Each check parses the begin and end strings as
 * invariant-culture TimeSpans and compares them with DateTime.Now's time of day, inclusive at both
 * ends; the checks differ only in which weekdays they accept.
 */
using JalvaTec.tormeTro.Host.Business;
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Service
{
    public class MonitoringIntervalAnalytics
    {

        /// <summary>
        /// Returns true when any interval covers the current moment. An empty list leaves the
        /// initial true in place, so monitoring runs when no intervals are stored; otherwise the
        /// result is that of the last entry tested.
        /// </summary>
        public bool CheckMonitorationsIntervals()
        {
            List<JalvaTec.tormeTro.Host.Business.MonitorationInterval> intervals = HostMonitorationInterval.GetMonitorarationsIntervals();
            bool executeMonitoration = true;

            foreach (JalvaTec.tormeTro.Host.Business.MonitorationInterval monitorationInterval in intervals)         
            {
                // Reset for each entry so that a list holding only unknown day codes yields false,
                // not the initial true.
                executeMonitoration = false;

                // Codes 1 to 7 map Monday through Sunday, 8 accepts Monday to Friday, and 9
                // accepts every day.
                switch (monitorationInterval.DayOftheWeek)
                {
                    case "1":
                        executeMonitoration = CheckIntervalByday(DayOfWeek.Monday, monitorationInterval.BeginMonitoration, monitorationInterval.EndMonitoration);
                        break;


                    case "2":
                        executeMonitoration = CheckIntervalByday(DayOfWeek.Tuesday, monitorationInterval.BeginMonitoration, monitorationInterval.EndMonitoration);
                        break;

                    case "3":
                        executeMonitoration = CheckIntervalByday(DayOfWeek.Wednesday, monitorationInterval.BeginMonitoration, monitorationInterval.EndMonitoration);
                        break;

                    case "4":
                        executeMonitoration = CheckIntervalByday(DayOfWeek.Thursday, monitorationInterval.BeginMonitoration, monitorationInterval.EndMonitoration);
                        break;

                    case "5":
                        executeMonitoration = CheckIntervalByday(DayOfWeek.Friday, monitorationInterval.BeginMonitoration, monitorationInterval.EndMonitoration);
                        break;

                    case "6":
                        executeMonitoration = CheckIntervalByday(DayOfWeek.Saturday, monitorationInterval.BeginMonitoration, monitorationInterval.EndMonitoration);
                        break;

                    case "7":
                        executeMonitoration = CheckIntervalByday(DayOfWeek.Sunday, monitorationInterval.BeginMonitoration, monitorationInterval.EndMonitoration);
                        break;

                    case "8":
                        executeMonitoration = CheckIntervalByWeek(monitorationInterval.BeginMonitoration, monitorationInterval.EndMonitoration);
                        break;

                    case "9":
                        executeMonitoration = CheckInterval(monitorationInterval.BeginMonitoration, monitorationInterval.EndMonitoration);
                        break;

                    default:                        
                        break;
                }

                // First match wins; later entries are not evaluated.
                if(executeMonitoration)
                {
                    break;
                }
            }            
            
            return executeMonitoration;
        }

        /// <summary>
        /// Accepts any day. With 08:00 and 18:00, both 08:00:00 and 18:00:00 pass; a begin later
        /// than the end, such as 22:00 to 02:00, never matches, since no time of day is both at or
        /// after 22:00 and at or before 02:00. A string TimeSpan.Parse rejects throws out of
        /// CheckMonitorationsIntervals.
        /// </summary>
        private bool CheckInterval(string beginTime, string EndTime)
        {

            TimeSpan beginTimeSpan = TimeSpan.Parse(beginTime, System.Globalization.CultureInfo.InvariantCulture);

            TimeSpan endTimeSpan = TimeSpan.Parse(EndTime, System.Globalization.CultureInfo.InvariantCulture);

            TimeSpan currentTimeSpan = DateTime.Now.TimeOfDay;

            if (currentTimeSpan >= beginTimeSpan && currentTimeSpan <= endTimeSpan)
            {
                return true;
            }
            return false;
        }

        private bool CheckIntervalByWeek(string beginTime, string EndTime)
        {
            TimeSpan beginTimeSpan = TimeSpan.Parse(beginTime, System.Globalization.CultureInfo.InvariantCulture);

            TimeSpan endTimeSpan = TimeSpan.Parse(EndTime, System.Globalization.CultureInfo.InvariantCulture);

            TimeSpan currentTimeSpan = DateTime.Now.TimeOfDay;

            // Saturday and Sunday are rejected before the time window is tested.
            if (DateTime.Now.DayOfWeek != DayOfWeek.Saturday && DateTime.Now.DayOfWeek != DayOfWeek.Sunday)
            {
                if(currentTimeSpan >= beginTimeSpan && currentTimeSpan <= endTimeSpan)
                {
                    return true;
                }
            }

            return false;

        }

        /// <summary>
        /// Needs today to be the given day as well as the window: for code 3 with 09:00 to 12:00, a
        /// Wednesday at 10:30 matches and a Thursday at 10:30 does not.
        /// </summary>
        private bool CheckIntervalByday(DayOfWeek day,string beginTime, string EndTime)
        {
            TimeSpan beginTimeSpan = TimeSpan.Parse(beginTime, System.Globalization.CultureInfo.InvariantCulture);

            TimeSpan endTimeSpan = TimeSpan.Parse(EndTime, System.Globalization.CultureInfo.InvariantCulture);

            TimeSpan currentTimeSpan = DateTime.Now.TimeOfDay;

            if (DateTime.Now.DayOfWeek == day && currentTimeSpan >= beginTimeSpan && currentTimeSpan <= endTimeSpan)
            {
                return true;
            }
            return false;
        }

    }
}
