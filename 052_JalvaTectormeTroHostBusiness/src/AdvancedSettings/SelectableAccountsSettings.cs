using System;
using System.Globalization;
using JalvaTec.tormeTro.Host.Business.DataAccess;




namespace JalvaTec.tormeTro.Host.Business.AdvancedSettings
{
    /// <summary>
    /// Static accessors for the selectable-accounts importer. Each property opens its own
    /// ParametersDB and reads or writes one named key. Nothing is cached, so every get returns what
    /// is stored at that moment.
    /// </summary>
    public class SelectableAccountsSettings
    {
        /// <summary>
        /// Values are stored by member name, because the setter uses value.ToString(). Renaming a
        /// member stops existing rows from parsing. None starts at 1, so the numeric default 0 is
        /// not a named member.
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
                ParametersDB router = new ParametersDB();

                // Only a missing key (null) is mapped to DateTime.MinValue. Any other text that
                // cannot be parsed throws from Convert.ToDateTime.
                string resultRead = router.Retrieve("SelectableAccountsImporterLastExecution");

                if (resultRead == null)
                {
                   return DateTime.MinValue;
                }
                else
                {
                    return Convert.ToDateTime(resultRead, CultureInfo.InvariantCulture);
                }
            }
            // Every setter in these classes follows the same upsert: Insert when the key is
            // absent, otherwise Update. Each write therefore costs one extra read first.
            set
            {
                ParametersDB router = new ParametersDB();

                if (router.Retrieve("SelectableAccountsImporterLastExecution") == null)
                {
                    // The value is written in invariant culture so that the invariant parse in the
                    // getter reads it back. Seconds are kept and fractions of a second are
                    // dropped, so a time of 14:05:09.7 is stored as 14:05:09.
                    router.Insert("SelectableAccountsImporterLastExecution", value.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture));
                }
                else
                {
                    router.Update("SelectableAccountsImporterLastExecution", value.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture));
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

                string resultRead = router.Retrieve("SelectableAccountsImporterType");

                if (resultRead == null)
                {
                    // Reading an absent type writes None into the store. A plain get therefore
                    // creates the key, and later gets parse the text "None".
                    IntervalType = Type.None;

                    return Type.None;
                }
                else
                {
                    // Enum.Parse throws on text that is neither a member name nor a number.
                    return ((Type)Enum.Parse(typeof(Type), resultRead));
                }
            }
            set
            {
                ParametersDB router = new ParametersDB();

                if (router.Retrieve("SelectableAccountsImporterType") == null)
                {
                    router.Insert("SelectableAccountsImporterType", value.ToString());
                }
                else
                {
                    router.Update("SelectableAccountsImporterType", value.ToString());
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
                ParametersDB router = new ParametersDB();

                int result;

                // TryParse also fails on null, so a missing key and non-numeric text both give 0.
                if (int.TryParse(router.Retrieve("SelectableAccountsImporterDay"), out result))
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
                ParametersDB router = new ParametersDB();

                if (router.Retrieve("SelectableAccountsImporterDay") == null)
                {
                    router.Insert("SelectableAccountsImporterDay", value.ToString(CultureInfo.InvariantCulture));
                }
                else
                {
                    router.Update("SelectableAccountsImporterDay", value.ToString(CultureInfo.InvariantCulture));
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
                ParametersDB router = new ParametersDB();

                string resultRead = router.Retrieve("SelectableAccountsImporterHour");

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

                if (router.Retrieve("SelectableAccountsImporterHour") == null)
                {
                    // Only hour and minute are stored. Parsing "HH:mm" back gives that time on the
                    // current date, so the date part of a read value is never the date that was
                    // saved.
                    router.Insert("SelectableAccountsImporterHour", value.ToString("HH:mm", CultureInfo.InvariantCulture));
                }
                else
                {
                    router.Update("SelectableAccountsImporterHour", value.ToString("HH:mm", CultureInfo.InvariantCulture));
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
                ParametersDB reader = new ParametersDB();

                string resultRead = reader.Retrieve("SelectableAccountsFirstLineIsName");

                bool result = false;

                // bool.TryParse accepts "True" and "False" in any case, which matches
                // bool.ToString() in the setter. A missing key or any other text leaves the result
                // false.
                bool.TryParse(resultRead, out result);

                return result;
            }
            set
            {
                ParametersDB router = new ParametersDB();

                if (router.Retrieve("SelectableAccountsFirstLineIsName") == null)
                {
                    router.Insert("SelectableAccountsFirstLineIsName", value.ToString());
                }
                else
                {
                    router.Update("SelectableAccountsFirstLineIsName", value.ToString());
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
                ParametersDB reader = new ParametersDB();

                string resultRead = reader.Retrieve("SelectableAccountsDomainColumn");

                int result = 0;

                // Column getters return -1 when the key is absent or not an integer, so an unset
                // column can be told apart from column 0.
                if (int.TryParse(resultRead, out result))
                {
                    return result;
                }

                return -1;
            }
            set
            {
                ParametersDB router = new ParametersDB();

                if (router.Retrieve("SelectableAccountsDomainColumn") == null)
                {
                    router.Insert("SelectableAccountsDomainColumn", value.ToString());
                }
                else
                {
                    router.Update("SelectableAccountsDomainColumn", value.ToString());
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
                ParametersDB reader = new ParametersDB();

                string resultRead = reader.Retrieve("SelectableAccountsLogonColumn");

                int result = 0;

                if (int.TryParse(resultRead, out result))
                {
                    return result;
                }

                return -1;
            }
            set
            {
                ParametersDB router = new ParametersDB();

                if (router.Retrieve("SelectableAccountsLogonColumn") == null)
                {
                    router.Insert("SelectableAccountsLogonColumn", value.ToString(CultureInfo.InvariantCulture));
                }
                else
                {
                    router.Update("SelectableAccountsLogonColumn", value.ToString(CultureInfo.InvariantCulture));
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
                ParametersDB reader = new ParametersDB();

                string resultRead = reader.Retrieve("SelectableAccountsAccountNameColumn");

                int result = 0;

                if (int.TryParse(resultRead, out result))
                {
                    return result;
                }

                return -1;
            }
            set
            {
                ParametersDB router = new ParametersDB();

                if (router.Retrieve("SelectableAccountsAccountNameColumn") == null)
                {
                    router.Insert("SelectableAccountsAccountNameColumn", value.ToString(CultureInfo.InvariantCulture));
                }
                else
                {
                    router.Update("SelectableAccountsAccountNameColumn", value.ToString(CultureInfo.InvariantCulture));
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
                ParametersDB reader = new ParametersDB();

                string resultRead = reader.Retrieve("SelectableAccountsAccountCodeColumn");

                int result = 0;

                if (int.TryParse(resultRead, out result))
                {
                    return result;
                }

                return -1;

            }
            set
            {
                ParametersDB router = new ParametersDB();

                if (router.Retrieve("SelectableAccountsAccountCodeColumn") == null)
                {
                    router.Insert("SelectableAccountsAccountCodeColumn", value.ToString());
                }
                else
                {
                    router.Update("SelectableAccountsAccountCodeColumn", value.ToString());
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
                ParametersDB reader = new ParametersDB();

                // These keys use the singular prefix "SelectableAccount", unlike the keys above.
                // The strings must stay exactly as they are for stored rows to be found.
                string resultRead = reader.Retrieve("SelectableAccountIsSelectableColumn");

                int result = 0;

                if (int.TryParse(resultRead, out result))
                {
                    return result;
                }

                return -1;
            }
            set
            {
                ParametersDB router = new ParametersDB();

                if (router.Retrieve("SelectableAccountIsSelectableColumn") == null)
                {
                    router.Insert("SelectableAccountIsSelectableColumn", value.ToString());
                }
                else
                {
                    router.Update("SelectableAccountIsSelectableColumn", value.ToString());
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
                ParametersDB reader = new ParametersDB();

                string resultRead = reader.Retrieve("SelectableAccountIsStandardSelectable");

                bool result = false;

                bool.TryParse(resultRead, out result);

                return result;
            }
            set
            {
                ParametersDB router = new ParametersDB();

                if (router.Retrieve("SelectableAccountIsStandardSelectable") == null)
                {
                    router.Insert("SelectableAccountIsStandardSelectable", value.ToString());
                }
                else
                {
                    router.Update("SelectableAccountIsStandardSelectable", value.ToString());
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
                ParametersDB reader = new ParametersDB();

                string resultRead = reader.Retrieve("SelectableAccountStandardSelectableOption");

                int result = 0;

                if (int.TryParse(resultRead, out result))
                {
                    return result;
                }

                // -1 means unset, the same as for the column indexes.
                return -1;
            }
            set
            {
                ParametersDB router = new ParametersDB();

                if (router.Retrieve("SelectableAccountStandardSelectableOption") == null)
                {
                    router.Insert("SelectableAccountStandardSelectableOption", value.ToString());
                }
                else
                {
                    router.Update("SelectableAccountStandardSelectableOption", value.ToString());
                }
            }
        }
    }
}
