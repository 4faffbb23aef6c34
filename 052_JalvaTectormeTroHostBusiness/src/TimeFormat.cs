using System;
using System.Globalization;

namespace JalvaTec.tormeTro.Host.Business
{
    /// <summary>
    /// The current time in the whole-second form the Events table keeps ("yyyy/MM/dd HH:mm:ss").
    /// </summary>
    public static class TimeFormat
    {
        private const string Format = "yyyy/MM/dd HH:mm:ss";

        public static string GetDateTimeNowToString()
        {
            return DateTime.Now.ToString(Format, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Now, without the fraction of a second.
        /// </summary>
        public static DateTime GetDateTimeNow()
        {
            return DateTime.ParseExact(GetDateTimeNowToString(), Format, CultureInfo.InvariantCulture);
        }
    }
}
