/*
 * Exposes the quota importer's schedule and import options as static properties, each backed by
 * one named key in the ParametersDB parameter store. Every getter and setter builds its own
 * ParametersDB and goes to the store on each access, and nothing is held in memory by this class.
 * Setters upsert: they look the key up first and call Insert when Retrieve yields null, Update
 * otherwise. Getters turn a missing or unparseable value into a fixed default (DateTime.MinValue,
 * 0, false or Type.None), except that stored text which Enum.Parse or Convert.ToDateTime cannot
 * read raises an exception.
 */
using System;
using System.Globalization;
using JalvaTec.tormeTro.Host.Business.DataAccess;

namespace JalvaTec.tormeTro.Host.Business.AdvancedSettings
{
    /// <summary>
    /// All members declared here are static, and the key string literals are the only link between
    /// each property and its stored row, so changing a literal makes any value already stored under
    /// the old name unreachable.
    /// </summary>
    public class QuotasImporterSettings : Settings
    {
        /// <summary>
        /// Schedule kinds for the importer, stored by name through ToString, so Weekly is written
        /// as "Weekly" and read back with Enum.Parse.
        /// </summary>
        public enum Type
        {
            /// <summary>
            /// None starts at 1, so Daily, Weekly and Monthly are 2, 3 and 4, and a default(Type)
            /// of 0 matches no named member.
            /// </summary>
            None = 1,
            Daily,
            Weekly,
            Monthly
        }

        /// <summary>
        /// Returns the LastExecution.
        /// </summary>
        /// <returns></returns>
        public static DateTime LastExecution
        {
            // A null from Retrieve is taken as never recorded and yields DateTime.MinValue, which
            // sorts before any real timestamp.
            get
            {
                ParametersDB parametersDB = new ParametersDB();
                string resultRead = parametersDB.Retrieve("QuotasLastExecution");
                if (resultRead == null)
                {
                    return DateTime.MinValue;
                }
                else
                {
                    // Parsed with the invariant culture to match the setter's yyyy/MM/dd HH:mm
                    // text, so the value comes back with seconds at zero.
                    return Convert.ToDateTime(resultRead, CultureInfo.InvariantCulture);
                }
            }
            // Stored at minute precision: the format drops seconds and fractions, so a value read
            // back can be up to just under a minute earlier than the one written.
            set
            {
                ParametersDB parametersDB = new ParametersDB();

                // Upsert step: the existence check picks Insert for a new key and Update for an
                // existing one, and every setter below repeats this pattern with its own key.
                if (parametersDB.Retrieve("QuotasLastExecution") == null)
                {
                    parametersDB.Insert("QuotasLastExecution", value.ToString("yyyy/MM/dd HH:mm", CultureInfo.InvariantCulture));
                }
                else
                {
                    parametersDB.Update("QuotasLastExecution", value.ToString("yyyy/MM/dd HH:mm", CultureInfo.InvariantCulture));
                }
            }
        }


        /// <summary>
        /// Returns the IntervalType.
        /// </summary>
        /// <returns></returns>
        public static Type IntervalType
        {
            get
            {
                ParametersDB parametersDB = new ParametersDB();

                string resultRead = parametersDB.Retrieve("QuotasImporterType");

                if (resultRead == null)
                {
                    // When the key is missing, the getter also writes None through the setter, so
                    // after the first read the key exists and later reads take the parse branch.
                    IntervalType = Type.None;

                    return Type.None;
                }
                else
                {
                    // Enum.Parse accepts the member name written by the setter and also a numeric
                    // string such as "3" (Weekly); any other text throws ArgumentException instead
                    // of falling back to None.
                    return ((Type)Enum.Parse(typeof(Type), resultRead));
                }
            }
            set
            {
                ParametersDB parametersDB = new ParametersDB();

                if (parametersDB.Retrieve("QuotasImporterType") == null)
                {
                    parametersDB.Insert("QuotasImporterType", value.ToString());
                }
                else
                {
                    parametersDB.Update("QuotasImporterType", value.ToString());
                }
            }
        }

        /// <summary>
        /// Returns the Hour.
        /// </summary>
        /// <returns></returns>
        public static DateTime Hour
        {
            get
            {
                ParametersDB parametersDB = new ParametersDB();

                string resultRead = parametersDB.Retrieve("QuotasImporterHour");

                if (resultRead == null)
                {
                    // A missing hour yields DateTime.MinValue, whose time part is 00:00.
                    return DateTime.MinValue;
                }
                else
                {
                    // Only a time of day is stored, so Convert.ToDateTime fills in the current
                    // date: a stored "07:30" comes back as today at 07:30, and only the time part
                    // carries meaning.
                    return Convert.ToDateTime(resultRead, CultureInfo.InvariantCulture);
                }
            }
            set
            {
                ParametersDB parametersDB = new ParametersDB();

                if (parametersDB.Retrieve("QuotasImporterHour") == null)
                {
                    // Only hours and minutes in 24-hour form are kept; any date, seconds or
                    // fraction in value is discarded, so 6:05:59 PM is stored as "18:05".
                    parametersDB.Insert("QuotasImporterHour", value.ToString("HH:mm", CultureInfo.InvariantCulture));
                }
                else
                {
                    parametersDB.Update("QuotasImporterHour", value.ToString("HH:mm", CultureInfo.InvariantCulture));
                }

            }
        }


        /// <summary>
        /// Returns the Day.
        /// </summary>
        /// <returns></returns>
        public static int Day
        {
            get
            {
                ParametersDB parametersDB = new ParametersDB();

                string resultRead = parametersDB.Retrieve("QuotasImporterDay");

                int result = 0;

                // int.TryParse returns false for null, empty or non-numeric text, so a missing key
                // and an unreadable value both read as 0, the same as a stored "0".
                if (int.TryParse(resultRead, out result))
                {
                    return result;
                }

                return 0;
            }
            set
            {
                ParametersDB parametersDB = new ParametersDB();

                if (parametersDB.Retrieve("QuotasImporterDay") == null)
                {
                    parametersDB.Insert("QuotasImporterDay", value.ToString());
                }
                else
                {
                    parametersDB.Update("QuotasImporterDay", value.ToString());
                }
            }
        }


        /// <summary>
        /// Returns the Weekday.
        /// </summary>
        /// <returns></returns>
        public static string Weekday
        {
            get
            {
                ParametersDB parametersDB = new ParametersDB();

                // No parsing or default is applied here, unlike the numeric properties: callers
                // receive Retrieve's result as is and must handle a missing value themselves.
                return parametersDB.Retrieve("QuotasImporterWeekday");
            }
            set
            {
                ParametersDB parametersDB = new ParametersDB();

                if (parametersDB.Retrieve("QuotasImporterWeekday") == null)
                {
                    // Calling ToString on a string returns that same string, so the stored text is
                    // value unchanged.
                    parametersDB.Insert("QuotasImporterWeekday", value.ToString());
                }
                else
                {
                    parametersDB.Update("QuotasImporterWeekday", value.ToString());
                }
            }
        }


        /// <summary>
        /// Returns the FileCharacteristics.
        /// </summary>
        /// <returns></returns>
        public static string FileCharacteristics
        {
            get
            {
                ParametersDB parametersDB = new ParametersDB();

                // Free-form text passed straight through in both directions; this class gives it
                // no format or validation.
                return parametersDB.Retrieve("QuotasFileCharacteristics");
            }
            set
            {
                ParametersDB parametersDB = new ParametersDB();

                if (parametersDB.Retrieve("QuotasFileCharacteristics") == null)
                {
                    parametersDB.Insert("QuotasFileCharacteristics", value);
                }
                else
                {
                    parametersDB.Update("QuotasFileCharacteristics", value);
                }
            }
        }
        
        /// <summary>
        /// Returns the ImportType.
        /// </summary>
        /// <returns></returns>
        public static int ImportType
        {
            get
            {
                ParametersDB parametersDB = new ParametersDB();

                string resultRead = parametersDB.Retrieve("QuotasImportType");

                int result = 0;

                // Same integer pattern as Day: missing or non-numeric stored text reads as 0, and
                // a stored "2" reads as 2.
                if (int.TryParse(resultRead, out result))
                {
                    return result;
                }

                return 0;
            }
            set
            {
                ParametersDB parametersDB = new ParametersDB();

                if (parametersDB.Retrieve("QuotasImportType") == null)
                {
                    parametersDB.Insert("QuotasImportType", value.ToString());
                }
                else
                {
                    parametersDB.Update("QuotasImportType", value.ToString());
                }
            }
        }

        /// <summary>
        /// Returns the QuotaType.
        /// </summary>
        /// <returns></returns>
        public static int QuotaType
        {
            get
            {
                ParametersDB parametersDB = new ParametersDB();

                // The key is "QuotaType", without the Quotas prefix most keys here use; it has to
                // stay exactly this to reach values already stored under it.
                string resultRead = parametersDB.Retrieve("QuotaType");

                int result = 0;

                if (int.TryParse(resultRead, out result))
                {
                    return result;
                }

                return 0;
            }
            set
            {
                ParametersDB parametersDB = new ParametersDB();

                if (parametersDB.Retrieve("QuotaType") == null)
                {
                    parametersDB.Insert("QuotaType", value.ToString());
                }
                else
                {
                    parametersDB.Update("QuotaType", value.ToString());
                }
            }
        }

        /// <summary>
        /// Returns the CreditsRecurrenceInterval.
        /// </summary>
        /// <returns></returns>
        public static int CreditsRecurrenceInterval
        {
            get
            {
                ParametersDB parametersDB = new ParametersDB();

                // Missing or non-numeric text reads as 0, so an unset interval and an interval of
                // 0 look the same to callers.
                string resultRead = parametersDB.Retrieve("QuotasCreditsRecurrenceInterval");

                int result = 0;

                if (int.TryParse(resultRead, out result))
                {
                    return result;
                }

                return 0;
            }
            set
            {
                ParametersDB parametersDB = new ParametersDB();

                if (parametersDB.Retrieve("QuotasCreditsRecurrenceInterval") == null)
                {
                    parametersDB.Insert("QuotasCreditsRecurrenceInterval", value.ToString());
                }
                else
                {
                    parametersDB.Update("QuotasCreditsRecurrenceInterval", value.ToString());
                }
            }
        }

        /// <summary>
        /// Returns the CreditsRecurrenceUnit.
        /// </summary>
        /// <returns></returns>
        public static int CreditsRecurrenceUnit
        {
            get
            {
                ParametersDB parametersDB = new ParametersDB();

                // The key is "QuotaCreditsRecurrenceUnit", while the interval above uses
                // "QuotasCreditsRecurrenceInterval"; each property reads and writes only its own
                // literal, so both spellings must be kept as they are.
                string resultRead = parametersDB.Retrieve("QuotaCreditsRecurrenceUnit");

                int result = 0;

                if (int.TryParse(resultRead, out result))
                {
                    return result;
                }

                return 0;
            }
            set
            {
                ParametersDB parametersDB = new ParametersDB();

                if (parametersDB.Retrieve("QuotaCreditsRecurrenceUnit") == null)
                {
                    parametersDB.Insert("QuotaCreditsRecurrenceUnit", value.ToString());
                }
                else
                {
                    parametersDB.Update("QuotaCreditsRecurrenceUnit", value.ToString());
                }
            }
        }


        /// <summary>
        /// Returns the RecurrenceDay.
        /// </summary>
        /// <returns></returns>
        public static int RecurrenceDay
        {
            get
            {
                ParametersDB parametersDB = new ParametersDB();

                string resultRead = parametersDB.Retrieve("QuotaRecurrenceDay");

                int result = 0;

                // An unset or unreadable recurrence day reads as 0.
                if (int.TryParse(resultRead, out result))
                {
                    return result;
                }

                return 0;
            }
            set
            {
                ParametersDB parametersDB = new ParametersDB();

                if (parametersDB.Retrieve("QuotaRecurrenceDay") == null)
                {
                    parametersDB.Insert("QuotaRecurrenceDay", value.ToString());
                }
                else
                {
                    parametersDB.Update("QuotaRecurrenceDay", value.ToString());
                }
            }
        }


        /// <summary>
        /// Returns the RecurrenceTimes.
        /// </summary>
        /// <returns></returns>
        public static int RecurrenceTimes
        {
            get
            {
                ParametersDB parametersDB = new ParametersDB();

                string resultRead = parametersDB.Retrieve("QuotaRecurrenceTimes");

                int result = 0;

                // An unset or unreadable recurrence count reads as 0.
                if (int.TryParse(resultRead, out result))
                {
                    return result;
                }

                return 0;
            }
            set
            {
                ParametersDB parametersDB = new ParametersDB();

                if (parametersDB.Retrieve("QuotaRecurrenceTimes") == null)
                {
                    parametersDB.Insert("QuotaRecurrenceTimes", value.ToString());
                }
                else
                {
                    parametersDB.Update("QuotaRecurrenceTimes", value.ToString());
                }
            }
        }

        /// <summary>
        /// Returns the EnableRecurrence.
        /// </summary>
        /// <returns></returns>
        public static bool EnableRecurrence
        {
            get
            {
                ParametersDB parametersDB = new ParametersDB();

                string resultRead = parametersDB.Retrieve("QuotaEnableRecurrence");

                bool result = false;

                // bool.TryParse ignores case and surrounding white space and accepts only True or
                // False, so the "True" or "False" written by bool.ToString round-trips, while "1",
                // "yes" or a missing key read as false.
                if (bool.TryParse(resultRead, out result))
                {
                    return result;
                }

                return false;

            }
            set
            {
                ParametersDB parametersDB = new ParametersDB();

                if (parametersDB.Retrieve("QuotaEnableRecurrence") == null)
                {
                    parametersDB.Insert("QuotaEnableRecurrence", value.ToString());
                }
                else
                {
                    parametersDB.Update("QuotaEnableRecurrence", value.ToString());
                }
            }
        }

    }
}
