using System;
using System.Globalization;
using JalvaTec.tormeTro.Host.Business.DataAccess;

namespace JalvaTec.tormeTro.Host.Business.AdvancedSettings
{
    /// <summary>
    /// Static accessors for the quotas importer. They use the same per-key Insert-or-Update pattern
    /// as the selectable-accounts settings.
    /// </summary>
    public class QuotasImporterSettings : Settings
    {
        public enum Type
        {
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
            get
            {
                ParametersDB router = new ParametersDB();
                string resultRead = router.Retrieve("QuotasLastExecution");
                if (resultRead == null)
                {
                    return DateTime.MinValue;
                }
                else
                {
                    return Convert.ToDateTime(resultRead, CultureInfo.InvariantCulture);
                }
            }
            set
            {
                ParametersDB router = new ParametersDB();

                if (router.Retrieve("QuotasLastExecution") == null)
                {
                    // Stored without seconds, so a value read back always has zero seconds.
                    router.Insert("QuotasLastExecution", value.ToString("yyyy/MM/dd HH:mm", CultureInfo.InvariantCulture));
                }
                else
                {
                    router.Update("QuotasLastExecution", value.ToString("yyyy/MM/dd HH:mm", CultureInfo.InvariantCulture));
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
                ParametersDB router = new ParametersDB();

                string resultRead = router.Retrieve("QuotasImporterType");

                if (resultRead == null)
                {
                    // As with the other importer, reading an absent type writes None into the
                    // store.
                    IntervalType = Type.None;

                    return Type.None;
                }
                else
                {
                    return ((Type)Enum.Parse(typeof(Type), resultRead));
                }
            }
            set
            {
                ParametersDB router = new ParametersDB();

                if (router.Retrieve("QuotasImporterType") == null)
                {
                    router.Insert("QuotasImporterType", value.ToString());
                }
                else
                {
                    router.Update("QuotasImporterType", value.ToString());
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
                ParametersDB reader = new ParametersDB();

                string resultRead = reader.Retrieve("QuotasImporterHour");

                if (resultRead == null)
                {
                    return DateTime.MinValue;
                }
                else
                {
                    return Convert.ToDateTime(resultRead, CultureInfo.InvariantCulture);
                }
            }
            set
            {
                ParametersDB router = new ParametersDB();

                if (router.Retrieve("QuotasImporterHour") == null)
                {
                    router.Insert("QuotasImporterHour", value.ToString("HH:mm", CultureInfo.InvariantCulture));
                }
                else
                {
                    router.Update("QuotasImporterHour", value.ToString("HH:mm", CultureInfo.InvariantCulture));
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
                ParametersDB reader = new ParametersDB();

                string resultRead = reader.Retrieve("QuotasImporterDay");

                int result = 0;

                if (int.TryParse(resultRead, out result))
                {
                    return result;
                }

                // A missing key or non-numeric text gives 0 here, not -1 as for the column
                // indexes.
                return 0;
            }
            set
            {
                ParametersDB router = new ParametersDB();

                if (router.Retrieve("QuotasImporterDay") == null)
                {
                    router.Insert("QuotasImporterDay", value.ToString());
                }
                else
                {
                    router.Update("QuotasImporterDay", value.ToString());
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
                ParametersDB reader = new ParametersDB();

                // The stored text is returned as is, and is null when the value was never set.
                string result = reader.Retrieve("QuotasImporterWeekday");

                return result;
            }
            set
            {
                ParametersDB router = new ParametersDB();

                if (router.Retrieve("QuotasImporterWeekday") == null)
                {
                    // value must not be null, because value.ToString() throws before anything is
                    // written.
                    router.Insert("QuotasImporterWeekday", value.ToString());
                }
                else
                {
                    router.Update("QuotasImporterWeekday", value.ToString());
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
                ParametersDB reader = new ParametersDB();

                string result = reader.Retrieve("QuotasFileCharacteristics");

                return result;
            }
            set
            {
                ParametersDB router = new ParametersDB();

                if (router.Retrieve("QuotasFileCharacteristics") == null)
                {
                    router.Insert("QuotasFileCharacteristics", value);
                }
                else
                {
                    router.Update("QuotasFileCharacteristics", value);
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
                ParametersDB reader = new ParametersDB();

                string resultRead = reader.Retrieve("QuotasImportType");

                int result = 0;

                if (int.TryParse(resultRead, out result))
                {
                    return result;
                }

                return 0;
            }
            set
            {
                ParametersDB router = new ParametersDB();

                if (router.Retrieve("QuotasImportType") == null)
                {
                    router.Insert("QuotasImportType", value.ToString());
                }
                else
                {
                    router.Update("QuotasImportType", value.ToString());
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
                ParametersDB reader = new ParametersDB();

                // This key has no "Quotas" prefix. The string must match the stored rows exactly.
                string resultRead = reader.Retrieve("QuotaType");

                int result = 0;

                if (int.TryParse(resultRead, out result))
                {
                    return result;
                }

                return 0;
            }
            set
            {
                ParametersDB router = new ParametersDB();

                if (router.Retrieve("QuotaType") == null)
                {
                    router.Insert("QuotaType", value.ToString());
                }
                else
                {
                    router.Update("QuotaType", value.ToString());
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
                ParametersDB reader = new ParametersDB();

                string resultRead = reader.Retrieve("QuotasCreditsRecurrenceInterval");

                int result = 0;

                if (int.TryParse(resultRead, out result))
                {
                    return result;
                }

                return 0;
            }
            set
            {
                ParametersDB router = new ParametersDB();

                if (router.Retrieve("QuotasCreditsRecurrenceInterval") == null)
                {
                    router.Insert("QuotasCreditsRecurrenceInterval", value.ToString());
                }
                else
                {
                    router.Update("QuotasCreditsRecurrenceInterval", value.ToString());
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
                ParametersDB reader = new ParametersDB();

                string resultRead = reader.Retrieve("QuotaCreditsRecurrenceUnit");

                int result = 0;

                if (int.TryParse(resultRead, out result))
                {
                    return result;
                }

                return 0;
            }
            set
            {
                ParametersDB router = new ParametersDB();

                if (router.Retrieve("QuotaCreditsRecurrenceUnit") == null)
                {
                    router.Insert("QuotaCreditsRecurrenceUnit", value.ToString());
                }
                else
                {
                    router.Update("QuotaCreditsRecurrenceUnit", value.ToString());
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
                ParametersDB reader = new ParametersDB();

                string resultRead = reader.Retrieve("QuotaRecurrenceDay");

                int result = 0;

                if (int.TryParse(resultRead, out result))
                {
                    return result;
                }

                return 0;
            }
            set
            {
                ParametersDB router = new ParametersDB();

                if (router.Retrieve("QuotaRecurrenceDay") == null)
                {
                    router.Insert("QuotaRecurrenceDay", value.ToString());
                }
                else
                {
                    router.Update("QuotaRecurrenceDay", value.ToString());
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
                ParametersDB reader = new ParametersDB();

                string resultRead = reader.Retrieve("QuotaRecurrenceTimes");

                int result = 0;

                if (int.TryParse(resultRead, out result))
                {
                    return result;
                }

                return 0;
            }
            set
            {
                ParametersDB router = new ParametersDB();

                if (router.Retrieve("QuotaRecurrenceTimes") == null)
                {
                    router.Insert("QuotaRecurrenceTimes", value.ToString());
                }
                else
                {
                    router.Update("QuotaRecurrenceTimes", value.ToString());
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
                ParametersDB reader = new ParametersDB();

                string resultRead = reader.Retrieve("QuotaEnableRecurrence");

                bool result = false;

                if (bool.TryParse(resultRead, out result))
                {
                    return result;
                }

                return false;

            }
            set
            {
                ParametersDB router = new ParametersDB();

                if (router.Retrieve("QuotaEnableRecurrence") == null)
                {
                    router.Insert("QuotaEnableRecurrence", value.ToString());
                }
                else
                {
                    router.Update("QuotaEnableRecurrence", value.ToString());
                }
            }
        }

    }
}
