/*
 * Holds the scheduling and column-mapping options for importing selectable accounts, each as a
 * static property over one ParametersDB key. Every access creates a ParametersDB and reads the
 * store, and every setter upserts by checking the key with Retrieve before choosing Insert or
 * Update. The schedule values (last run, interval kind, day, hour) use the same layout as the
 * quota importer settings. The column and option getters return -1 when nothing usable is stored,
 * and the two flags return false.
 */
using System;
using System.Globalization;
using JalvaTec.tormeTro.Host.Business.DataAccess;




namespace JalvaTec.tormeTro.Host.Business.AdvancedSettings
{
    /// <summary>
    /// Unlike the quota importer settings, this class derives from no base class; all its members
    /// are static and reach stored data only through their key literals.
    /// </summary>
    public class SelectableAccountsSettings
    {
        /// <summary>
        /// Same four kinds as the quota importer's enum but a separate nested type, so a value of
        /// one needs a cast or a name round-trip to become the other; None is 1, so 0 names no
        /// member.
        /// </summary>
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
                ParametersDB parametersDB = new ParametersDB();

                string resultRead = parametersDB.Retrieve("SelectableAccountsImporterLastExecution");

                if (resultRead == null)
                {
                   // No stored timestamp reads as DateTime.MinValue, earlier than any real run.
                   return DateTime.MinValue;
                }
                else
                {
                    // Invariant parsing matches the setter's yyyy/MM/dd HH:mm:ss text, so the
                    // value returns to the second, with the sub-second part at zero.
                    return Convert.ToDateTime(resultRead, CultureInfo.InvariantCulture);
                }
            }
            set
            {
                ParametersDB parametersDB = new ParametersDB();

                if (parametersDB.Retrieve("SelectableAccountsImporterLastExecution") == null)
                {
                    // Unlike the quota importer, seconds are kept here; only the fraction of a
                    // second is lost, so a read-back value is less than a second earlier than the
                    // one written.
                    parametersDB.Insert("SelectableAccountsImporterLastExecution", value.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture));
                }
                else
                {
                    parametersDB.Update("SelectableAccountsImporterLastExecution", value.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture));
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

                string resultRead = parametersDB.Retrieve("SelectableAccountsImporterType");

                if (resultRead == null)
                {
                    // A missing key is filled with None on first read, so later reads parse the
                    // stored "None" instead of taking this branch.
                    IntervalType = Type.None;

                    return Type.None;
                }
                else
                {
                    // Unknown text throws ArgumentException from Enum.Parse, while numeric text
                    // such as "4" parses to Monthly.
                    return ((Type)Enum.Parse(typeof(Type), resultRead));
                }
            }
            set
            {
                ParametersDB parametersDB = new ParametersDB();

                if (parametersDB.Retrieve("SelectableAccountsImporterType") == null)
                {
                    parametersDB.Insert("SelectableAccountsImporterType", value.ToString());
                }
                else
                {
                    parametersDB.Update("SelectableAccountsImporterType", value.ToString());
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

                int result;

                // Retrieve's result is parsed directly: null or non-numeric text yields 0, so 0 is
                // also the answer for an unset day.
                if (int.TryParse(parametersDB.Retrieve("SelectableAccountsImporterDay"), out result))
                {
                    return result;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                ParametersDB parametersDB = new ParametersDB();

                if (parametersDB.Retrieve("SelectableAccountsImporterDay") == null)
                {
                    // Written with the invariant culture, so a day of 15 is stored as the plain
                    // digits "15".
                    parametersDB.Insert("SelectableAccountsImporterDay", value.ToString(CultureInfo.InvariantCulture));
                }
                else
                {
                    parametersDB.Update("SelectableAccountsImporterDay", value.ToString(CultureInfo.InvariantCulture));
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

                string resultRead = parametersDB.Retrieve("SelectableAccountsImporterHour");

                if (resultRead == null)
                {
                    // A missing hour reads as DateTime.MinValue, time 00:00.
                    return DateTime.MinValue;
                }
                else
                {
                    // The stored "HH:mm" text has no date, so Convert.ToDateTime supplies today's
                    // date and only the time of day is meaningful.
                    return Convert.ToDateTime(resultRead, CultureInfo.InvariantCulture);
                }
            }
            set
            {
                ParametersDB parametersDB = new ParametersDB();

                if (parametersDB.Retrieve("SelectableAccountsImporterHour") == null)
                {
                    // Keeps 24-hour hours and minutes only: 9:45:30 PM is stored as "21:45".
                    parametersDB.Insert("SelectableAccountsImporterHour", value.ToString("HH:mm", CultureInfo.InvariantCulture));
                }
                else
                {
                    parametersDB.Update("SelectableAccountsImporterHour", value.ToString("HH:mm", CultureInfo.InvariantCulture));
                }

            }
        }


        /// <summary>
        /// Verify the first line is name.
        /// </summary>
        /// <returns></returns>
        public static bool FirstLineIsName
        {
            get
            {
                ParametersDB parametersDB = new ParametersDB();

                string resultRead = parametersDB.Retrieve("SelectableAccountsFirstLineIsName");

                bool result = false;

                // The TryParse result is ignored because a failed parse already sets result to
                // false; missing, empty or unrecognized text therefore reads as false, and stored
                // "True" or "False" in any letter case round-trips.
                bool.TryParse(resultRead, out result);

                return result;
            }
            set
            {
                ParametersDB parametersDB = new ParametersDB();

                if (parametersDB.Retrieve("SelectableAccountsFirstLineIsName") == null)
                {
                    parametersDB.Insert("SelectableAccountsFirstLineIsName", value.ToString());
                }
                else
                {
                    parametersDB.Update("SelectableAccountsFirstLineIsName", value.ToString());
                }
            }
        }


        /// <summary>
        /// Returns the DomainColumn.
        /// </summary>
        /// <returns></returns>
        public static int DomainColumn
        {
            get
            {
                ParametersDB parametersDB = new ParametersDB();

                string resultRead = parametersDB.Retrieve("SelectableAccountsDomainColumn");

                int result = 0;

                if (int.TryParse(resultRead, out result))
                {
                    return result;
                }

                // Column getters return -1 instead of 0 when the key is missing or not an integer,
                // keeping 0 free as a real column number; a stored "2" returns 2.
                return -1;
            }
            set
            {
                ParametersDB parametersDB = new ParametersDB();

                if (parametersDB.Retrieve("SelectableAccountsDomainColumn") == null)
                {
                    parametersDB.Insert("SelectableAccountsDomainColumn", value.ToString());
                }
                else
                {
                    parametersDB.Update("SelectableAccountsDomainColumn", value.ToString());
                }
            }
        }


        /// <summary>
        /// Returns the LogonColumn.
        /// </summary>
        /// <returns></returns>
        public static int LogonColumn
        {
            get
            {
                ParametersDB parametersDB = new ParametersDB();

                string resultRead = parametersDB.Retrieve("SelectableAccountsLogonColumn");

                int result = 0;

                if (int.TryParse(resultRead, out result))
                {
                    return result;
                }

                // Same -1 default as DomainColumn when no usable logon column is stored.
                return -1;
            }
            set
            {
                ParametersDB parametersDB = new ParametersDB();

                if (parametersDB.Retrieve("SelectableAccountsLogonColumn") == null)
                {
                    parametersDB.Insert("SelectableAccountsLogonColumn", value.ToString(CultureInfo.InvariantCulture));
                }
                else
                {
                    parametersDB.Update("SelectableAccountsLogonColumn", value.ToString(CultureInfo.InvariantCulture));
                }
            }
        }

        /// <summary>
        /// Returns the AccountNameColumn.
        /// </summary>
        /// <returns></returns>
        public static int AccountNameColumn
        {
            get
            {
                ParametersDB parametersDB = new ParametersDB();

                string resultRead = parametersDB.Retrieve("SelectableAccountsAccountNameColumn");

                int result = 0;

                if (int.TryParse(resultRead, out result))
                {
                    return result;
                }

                // Returns -1 when the account name column is unset or unreadable.
                return -1;
            }
            set
            {
                ParametersDB parametersDB = new ParametersDB();

                if (parametersDB.Retrieve("SelectableAccountsAccountNameColumn") == null)
                {
                    parametersDB.Insert("SelectableAccountsAccountNameColumn", value.ToString(CultureInfo.InvariantCulture));
                }
                else
                {
                    parametersDB.Update("SelectableAccountsAccountNameColumn", value.ToString(CultureInfo.InvariantCulture));
                }
            }
        }


        /// <summary>
        /// Returns the AccountCodeColumn.
        /// </summary>
        /// <returns></returns>
        public static int AccountCodeColumn
        {
            get
            {
                ParametersDB parametersDB = new ParametersDB();

                string resultRead = parametersDB.Retrieve("SelectableAccountsAccountCodeColumn");

                int result = 0;

                if (int.TryParse(resultRead, out result))
                {
                    return result;
                }

                // Returns -1 when the account code column is unset or unreadable.
                return -1;

            }
            set
            {
                ParametersDB parametersDB = new ParametersDB();

                if (parametersDB.Retrieve("SelectableAccountsAccountCodeColumn") == null)
                {
                    parametersDB.Insert("SelectableAccountsAccountCodeColumn", value.ToString());
                }
                else
                {
                    parametersDB.Update("SelectableAccountsAccountCodeColumn", value.ToString());
                }
            }
        }


        /// <summary>
        /// Returns the IsSelectableColumn.
        /// </summary>
        /// <returns></returns>
        public static int IsSelectableColumn
        {
            get
            {
                ParametersDB parametersDB = new ParametersDB();

                // The key begins with "SelectableAccount" without the trailing s, as do the two
                // keys after it; the literal has to match what is stored, so it is kept exactly.
                string resultRead = parametersDB.Retrieve("SelectableAccountIsSelectableColumn");

                int result = 0;

                if (int.TryParse(resultRead, out result))
                {
                    return result;
                }

                return -1;
            }
            set
            {
                ParametersDB parametersDB = new ParametersDB();

                if (parametersDB.Retrieve("SelectableAccountIsSelectableColumn") == null)
                {
                    parametersDB.Insert("SelectableAccountIsSelectableColumn", value.ToString());
                }
                else
                {
                    parametersDB.Update("SelectableAccountIsSelectableColumn", value.ToString());
                }
            }
        }


        /// <summary>
        /// Verify the IsStandardSelectable.
        /// </summary>
        /// <returns></returns>
        public static bool IsStandardSelectable
        {
            get
            {
                ParametersDB parametersDB = new ParametersDB();

                string resultRead = parametersDB.Retrieve("SelectableAccountIsStandardSelectable");

                bool result = false;

                // As with FirstLineIsName, the ignored TryParse result leaves result false on any
                // failure.
                bool.TryParse(resultRead, out result);

                return result;
            }
            set
            {
                ParametersDB parametersDB = new ParametersDB();

                if (parametersDB.Retrieve("SelectableAccountIsStandardSelectable") == null)
                {
                    parametersDB.Insert("SelectableAccountIsStandardSelectable", value.ToString());
                }
                else
                {
                    parametersDB.Update("SelectableAccountIsStandardSelectable", value.ToString());
                }
            }
        }


        /// <summary>
        /// Returns the StandardSelectableOption.
        /// </summary>
        /// <returns></returns>
        public static int StandardSelectableOption
        {
            get
            {
                ParametersDB parametersDB = new ParametersDB();

                string resultRead = parametersDB.Retrieve("SelectableAccountStandardSelectableOption");

                int result = 0;

                if (int.TryParse(resultRead, out result))
                {
                    return result;
                }

                // Returns -1 when no option is stored, so an unset option differs from a stored
                // option 0.
                return -1;
            }
            set
            {
                ParametersDB parametersDB = new ParametersDB();

                if (parametersDB.Retrieve("SelectableAccountStandardSelectableOption") == null)
                {
                    parametersDB.Insert("SelectableAccountStandardSelectableOption", value.ToString());
                }
                else
                {
                    parametersDB.Update("SelectableAccountStandardSelectableOption", value.ToString());
                }
            }
        }
    }
}
