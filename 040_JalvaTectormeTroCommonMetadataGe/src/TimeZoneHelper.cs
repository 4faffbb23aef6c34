/*
 * Converts a time zone id into an integer code from a fixed table of names, with 0 meaning no
 * match. GetLocalTimeZone tries the given string first. If that yields 0, it scans the installed
 * zones for ones whose rules equal TimeZoneInfo.Local and looks up their ids in the same table.
 * Matching is exact, so callers must pass ids spelled exactly as TimeZoneInfo reports them.
 */
using System;

namespace JalvaTec.tormeTro.Common.Metadata.General
{
    /// <summary>
    /// Holds no state; each call works from the table and, on fallback, from the system time zone
    /// list.
    /// </summary>
    public static class TimeZoneHelper
    {
        /// <summary>
        /// Gets the local time zone.
        /// </summary>
        /// <param name="timeZone">The time zone.</param>
        public static int GetLocalTimeZone(String timeZone)
        {
            // A null or unknown name reaches the switch default and gives 0, which starts the
            // local-zone fallback. A known name such as "Tokyo Standard Time" returns 87 at once,
            // without checking the machine's zone.
            int localTimeZone = GetLocalTimeZoneFromString(timeZone);
            // Zero also serves as the not-found signal, which is why no table entry uses it.
            if (localTimeZone != 0) return localTimeZone;
            
            // HasSameRules compares the zones' rules, not their ids, so several installed zones
            // can match the local one. The first match whose id is in the table wins, in the order
            // GetSystemTimeZones returns them.
            foreach (TimeZoneInfo currentTimeZone in TimeZoneInfo.GetSystemTimeZones())
                if (TimeZoneInfo.Local.HasSameRules(currentTimeZone))
                {
                    // A matching zone whose id is not in the table gives 0, and the scan moves on
                    // to the next zone.
                    localTimeZone = GetLocalTimeZoneFromString(currentTimeZone.Id);
                    if (localTimeZone != 0) return localTimeZone;
                }

            // Reached when no installed zone with the local rules has an id in the table, so
            // callers must treat 0 as an unknown zone.
            return 0;
        }

        /// <summary>
        /// Maps a time zone id to a code from 1 to 107, one code per listed name. A C# string
        /// switch uses ordinal, case-sensitive equality, so "utc", or an id with a trailing space,
        /// falls to default and gives 0. New names can be added as further cases. Existing codes
        /// must keep their values, because GetLocalTimeZone returns these numbers directly to its
        /// callers.
        /// </summary>
        private static int GetLocalTimeZoneFromString(string timeZone)
        {
            switch (timeZone)
            {
                case "Dateline Standard Time":
                    return 1;

                // "UTC-11" is its own exact case; the switch never matches on a prefix, so it does
                // not overlap "UTC" further down.
                case "UTC-11":
                    return 2;

                case "Hawaiian Standard Time":
                    return 3;

                case "Alaskan Standard Time":
                    return 4;

                // A name with a region in parentheses is a different id from the plain name in the
                // next case: "Pacific Standard Time (Mexico)" gives 5, and "Pacific Standard Time"
                // gives 6.
                case "Pacific Standard Time (Mexico)":
                    return 5;

                case "Pacific Standard Time":
                    return 6;

                case "US Mountain Standard Time":
                    return 7;

                case "Mountain Standard Time (Mexico)":
                    return 8;

                case "Mountain Standard Time":
                    return 9;

                case "Central America Standard Time":
                    return 10;

                case "Central Standard Time (Mexico)":
                    return 11;

                case "Central Standard Time":
                    return 12;

                case "Canada Central Standard Time":
                    return 13;

                case "SA Pacific Standard Time":
                    return 14;

                case "Eastern Standard Time":
                    return 15;

                // "US Eastern Standard Time" is a separate id from "Eastern Standard Time" and
                // gets its own code, 16 rather than 15.
                case "US Eastern Standard Time":
                    return 16;

                case "Venezuela Standard Time":
                    return 17;

                case "Paraguay Standard Time":
                    return 18;

                case "Central Brazilian Standard Time":
                    return 19;

                case "SA Western Standard Time":
                    return 20;

                case "Atlantic Standard Time":
                    return 21;

                case "Pacific SA Standard Time":
                    return 22;

                case "Newfoundland Standard Time":
                    return 23;

                case "E. South America Standard Time":
                    return 24;

                case "Argentina Standard Time":
                    return 25;

                case "SA Eastern Standard Time":
                    return 26;

                case "Greenland Standard Time":
                    return 27;

                case "Montevideo Standard Time":
                    return 28;

                case "Bahia Standard Time":
                    return 29;

                case "Mid-Atlantic Standard Time":
                    return 30;

                case "UTC-02":
                    return 31;

                case "Azores Standard Time":
                    return 32;

                case "Cape Verde Standard Time":
                    return 33;

                case "Morocco Standard Time":
                    return 34;

                case "GMT Standard Time":
                    return 35;

                case "Greenwich Standard Time":
                    return 36;

                // Only the exact id "UTC" gives 37; "UTC-11", "UTC-02" and "UTC+12" have their own
                // codes.
                case "UTC":
                    return 37;

                case "W. Europe Standard Time":
                    return 38;

                // "Central Europe Standard Time" (39) and "Central European Standard Time" (42)
                // differ by only two letters yet map to different codes, so exact spelling
                // matters.
                case "Central Europe Standard Time":
                    return 39;

                case "Romance Standard Time":
                    return 40;

                case "W. Central Africa Standard Time":
                    return 41;

                case "Central European Standard Time":
                    return 42;

                case "Namibia Standard Time":
                    return 43;

                case "Jordan Standard Time":
                    return 44;

                case "GTB Standard Time":
                    return 45;

                case "Middle East Standard Time":
                    return 46;

                case "Egypt Standard Time":
                    return 47;

                case "Kaliningrad Standard Time":
                    return 48;

                case "Syria Standard Time":
                    return 49;

                case "South Africa Standard Time":
                    return 50;

                case "FLE Standard Time":
                    return 51;

                case "Turkey Standard Time":
                    return 52;

                case "Israel Standard Time":
                    return 53;

                case "E. Europe Standard Time":
                    return 54;

                case "Libya Standard Time":
                    return 55;

                // "Arabic", "Arab" and "Arabian Standard Time" are three different ids with codes
                // 56, 57 and 62.
                case "Arabic Standard Time":
                    return 56;

                case "Arab Standard Time":
                    return 57;

                case "Belarus Standard Time":
                    return 58;

                case "Russian Standard Time":
                    return 59;

                case "E. Africa Standard Time":
                    return 60;

                case "Iran Standard Time":
                    return 61;

                case "Arabian Standard Time":
                    return 62;

                case "Azerbaijan Standard Time":
                    return 63;

                case "Caucasus Standard Time":
                    return 64;

                // The numbered Russian ids are matched literally: "Russia Time Zone 3", "10" and
                // "11" give 65, 98 and 100.
                case "Russia Time Zone 3":
                    return 65;

                case "Mauritius Standard Time":
                    return 66;

                case "Georgian Standard Time":
                    return 67;

                case "Afghanistan Standard Time":
                    return 68;

                case "West Asia Standard Time":
                    return 69;

                case "Ekaterinburg Standard Time":
                    return 70;

                case "Pakistan Standard Time":
                    return 71;

                case "India Standard Time":
                    return 72;

                case "Sri Lanka Standard Time":
                    return 73;

                case "Nepal Standard Time":
                    return 74;

                case "Central Asia Standard Time":
                    return 75;

                case "Bangladesh Standard Time":
                    return 76;

                case "N. Central Asia Standard Time":
                    return 77;

                case "Myanmar Standard Time":
                    return 78;

                case "SE Asia Standard Time":
                    return 79;

                case "North Asia Standard Time":
                    return 80;

                case "North Asia East Standard Time":
                    return 81;

                case "Singapore Standard Time":
                    return 82;

                case "China Standard Time":
                    return 83;

                case "W. Australia Standard Time":
                    return 84;

                case "Taipei Standard Time":
                    return 85;

                case "Ulaanbaatar Standard Time":
                    return 86;

                case "Tokyo Standard Time":
                    return 87;

                case "Korea Standard Time":
                    return 88;

                case "Yakutsk Standard Time":
                    return 89;

                case "Cen. Australia Standard Time":
                    return 90;

                case "AUS Central Standard Time":
                    return 91;

                case "E. Australia Standard Time":
                    return 92;

                case "AUS Eastern Standard Time":
                    return 93;

                case "West Pacific Standard Time":
                    return 94;

                case "Tasmania Standard Time":
                    return 95;

                case "Magadan Standard Time":
                    return 96;

                case "Vladivostok Standard Time":
                    return 97;

                case "Russia Time Zone 10":
                    return 98;

                case "Central Pacific Standard Time":
                    return 99;

                case "Russia Time Zone 11":
                    return 100;

                case "New Zealand Standard Time":
                    return 101;

                case "Fiji Standard Time":
                    return 102;

                case "Kamchatka Standard Time":
                    return 103;

                case "UTC+12":
                    return 104;

                case "Tonga Standard Time":
                    return 105;

                case "Samoa Standard Time":
                    return 106;

                case "Line Islands Standard Time":
                    return 107;

                // Null and every unlisted id end up here; 0 is the value GetLocalTimeZone checks
                // to decide whether to fall back.
                default:
                    return 0;
            };
        }
    }
}
