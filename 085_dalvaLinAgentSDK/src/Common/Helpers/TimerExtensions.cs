using System;
using System.Threading;

namespace dalvaLin.Agent.SDK.Common.Helpers
{
    internal static class TimerExtensions
    {
        /// <summary>
        /// Stops the timer until it is given an interval again.
        /// </summary>
        public static void SetInfiniteInterval(this Timer timer)
        {
            timer.Change(Timeout.Infinite, Timeout.Infinite);
        }

        /// <summary>
        /// Next run one period from now, then every period; false once the timer is disposed.
        /// </summary>
        public static bool SetInterval(this Timer timer, TimeSpan period)
        {
            try
            {
                return timer.Change(period, period);
            }
            catch (ObjectDisposedException)
            {
                return false;
            }
        }
    }
}
