/*
 * Parses the MonitorationsIntervals setting into MonitorationInterval objects, and returns an
 * empty list when the setting is null or empty.
 */
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.Business
{
    public class HostMonitorationInterval
    {
        public static List<MonitorationInterval> GetMonitorarationsIntervals()
        {
            List<MonitorationInterval> intervalList = new List<MonitorationInterval>();

            String allMonitorationsIntervals = Settings.MonitorationsIntervals;

            if (String.IsNullOrEmpty(allMonitorationsIntervals))
            {
                return intervalList;
            }

            // Entries are split on | and each entry's fields on ¬, and the fields are kept as
            // unparsed text. For example, a¬b¬c|d¬e¬f yields two intervals, while an entry with
            // fewer than three fields throws IndexOutOfRangeException.
            string[] monitorationsIntervals = allMonitorationsIntervals.Split('|');
            foreach (string monitorationsInterval in monitorationsIntervals)
            {
                string[] monitorationInterval = monitorationsInterval.Split('¬');


                MonitorationInterval interval = new MonitorationInterval();
                interval.DayOftheWeek = monitorationInterval[0];
                interval.BeginMonitoration = monitorationInterval[1];
                interval.EndMonitoration = monitorationInterval[2];
                intervalList.Add(interval);
            }

            return intervalList;
        }
    }
}
