/*
 * Decides whether printer discovery should run in the current minute. It compares the clock, as
 * HH:mm text, with the main discovery time in Settings and with the extra times parsed by
 * GetAditionalTime.
 */
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.DataAccess;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace JalvaTec.tormeTro.Host.Business
{
    public class HostMonitorationSchedule
    {
        public static bool CheckSearchSchedule()
        {
            //escaneando impressoras de horario programado
            List<DateTime> dates = GetAditionalTime();
            string time = String.Empty;
            string date = String.Empty;
            bool isValid = false;

            // Only hour and minute are compared, so a match holds for the whole minute on any day;
            // at 14:30, a configured 14:30 matches.
            time = (DateTime.Now.ToString("HH:mm", CultureInfo.InvariantCulture));
            date = (DateTime.Now.ToString("MM/dd", CultureInfo.InvariantCulture));
            isValid = false;

            if (time.Equals(Settings.TimeToExecuteDiscoveryPrinters.ToString("HH:mm", CultureInfo.InvariantCulture)))
                isValid = true;
            else
            {
                foreach (DateTime dateTime in dates)
                {
                    if (time.Equals(dateTime.ToString("HH:mm", CultureInfo.InvariantCulture)))
                    {
                        isValid = true;
                        break;
                    }
                }
            }

            // Blocks a second run in the same minute: if the last execution has the same HH:mm and
            // the same month and day as now, the result is false even when a time matched.
            if (Settings.DiscoveryPrintersLastExecution.ToString("HH:mm", CultureInfo.InvariantCulture).Equals(time))
                if (Settings.DiscoveryPrintersLastExecution.ToString("MM/dd", CultureInfo.InvariantCulture).Equals(date))
                    isValid = false;

            return isValid;
        }

        public static List<DateTime> GetAditionalTime()
        {
            List<DateTime> dates = new List<DateTime>();
            String timesString = Settings.SchedulePrintersSearch;

            if (!String.IsNullOrEmpty(timesString))
            {
                // Times are separated by ¬ and parsed with the invariant culture; one unparseable
                // entry throws, which fails this call and CheckSearchSchedule along with it.
                string[] times = timesString.Split('¬');
                foreach (string time in times)
                {
                    DateTime dtTime = Convert.ToDateTime(time, CultureInfo.InvariantCulture);
                    dates.Add(dtTime);
                }
            }

            return dates;
        }
    }
}
