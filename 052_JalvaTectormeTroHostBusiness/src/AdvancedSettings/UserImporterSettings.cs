/*
 * Keeps the user importer's settings as named text rows reached through ParametersDB, with one
 * static property per row and no values cached in the class. Each getter makes a new ParametersDB
 * and reads the row by key. It turns the text into the property type, using a fixed fallback when
 * the row is missing or, for numbers and booleans, cannot be parsed. Each setter reads the same
 * key first, then calls Insert when nothing came back or Update when a row did, so no row needs to
 * exist in advance. The first schedule uses UserImporter keys, while the Ad and AD properties hold
 * server, account, property-name and flag settings plus a second schedule.
 */
using System;
using JalvaTec.tormeTro.Host.Business.DataAccess;

namespace JalvaTec.tormeTro.Host.Business.AdvancedSettings
{
    /// <summary>
    /// Every member shown here is static, so the values are read and written through the class name
    /// and an instance holds nothing of its own.
    /// </summary>
    public class UserImporterSettings : Settings
    {
        private static bool _adIsToImportAccounts;

        /// <summary>
        /// Schedule kinds, numbered from 1. Setters store the member name, such as "Weekly", and
        /// getters read it back with Enum.Parse. Enum.Parse also accepts a numeric string like "3",
        /// but text matching neither a name nor a value makes it throw.
        /// </summary>
        public enum Type
        {
            None = 1,
            Daily = 2,
            Weekly = 3,
            Monthly = 4
        }

        /// <summary>
        /// How the directory is read, as stored in AdAccessProvider: through System.DirectoryServices
        /// (the default, 1) or over the LDAP protocol (3, the OpenLDAP number of
        /// DomainControllerAccessProvider that the groups importer also checks).
        /// </summary>
        public enum ActiveDirectoryAccessProvider
        {
            ActiveDirectoryFrameworkAccess = 1,
            OpenLDAPProtocolAccess = 3
        }
        /// <summary>
        /// Read from the UserImporterType row. When that row is missing, the getter assigns None
        /// through its own setter, which inserts "None". After the first read the row therefore
        /// exists, and later reads take the Enum.Parse path.
        /// </summary>
        public static Type IntervalType
        {
            get
            {
                ParametersDB parametersDb = new ParametersDB();
                string value = parametersDb.Retrieve("UserImporterType");

                if (value != null)
                    return (Type)Enum.Parse(typeof(Type), value);
                else
                {
                    // The setter repeats the Retrieve check, finds no row and inserts one, so this
                    // read has a side effect on the table.
                    IntervalType = Type.None;
                    return Type.None;
                }

            }
            set
            {
                ParametersDB parametersDb = new ParametersDB();
                string storedValue = parametersDb.Retrieve("UserImporterType");

                // Insert is called only when Retrieve returned null; a row that exists, even one
                // holding empty text, is updated instead.
                if (storedValue == null)
                    parametersDb.Insert("UserImporterType", value.ToString());
                else
                    parametersDb.Update("UserImporterType", value.ToString());
            }
        }

        /// <summary>
        /// Written as "yyyy/MM/dd HH:mm:ss" and parsed back, both with the invariant culture, so
        /// the stored text does not depend on regional settings. Fractions of a second are dropped
        /// on the way in. A missing row gives DateTime.MinValue, and the getter writes nothing
        /// back.
        /// </summary>
        public static DateTime LastExecution
        {
            get
            {
                ParametersDB parametersDb = new ParametersDB();
                string Last = parametersDb.Retrieve("LastExecutionUserImporter");

                if (Last == null)
                    return DateTime.MinValue;
                else
                    return Convert.ToDateTime(Last, System.Globalization.CultureInfo.InvariantCulture);

            }
            set
            {
                ParametersDB parametersDb = new ParametersDB();
                string storedValue = parametersDb.Retrieve("LastExecutionUserImporter");

                if (storedValue == null)
                    parametersDb.Insert("LastExecutionUserImporter", value.ToString("yyyy/MM/dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture));
                else
                    parametersDb.Update("LastExecutionUserImporter", value.ToString("yyyy/MM/dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// Only the time of day is kept, because the setter stores "HH:mm": 14:07:59 is saved as
        /// "14:07" and the seconds are lost. On reading, Convert.ToDateTime fills in the current
        /// date for a time-only string, so the Date part of the result is today rather than the
        /// date that was set.
        /// </summary>
        public static DateTime Hour
        {
            get
            {
                ParametersDB parametersDb = new ParametersDB();
                string hour = parametersDb.Retrieve("UserImporterHour");

                if (hour == null)
                    return DateTime.MinValue;
                else
                    return Convert.ToDateTime(hour, System.Globalization.CultureInfo.InvariantCulture);

            }
            set
            {
                ParametersDB parametersDb = new ParametersDB();
                string storedValue = parametersDb.Retrieve("UserImporterHour");

                if (storedValue == null)
                    parametersDb.Insert("UserImporterHour", value.ToString("HH:mm", System.Globalization.CultureInfo.InvariantCulture));
                else
                    parametersDb.Update("UserImporterHour", value.ToString("HH:mm", System.Globalization.CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// int.TryParse returns false for a null string, so a missing row and unparseable text such
        /// as "abc" both give 0. The number is written with the invariant culture.
        /// </summary>
        public static int Day
        {
            get
            {
                ParametersDB parametersDb = new ParametersDB();
                string Day = parametersDb.Retrieve("UserImporterDay");
                int _day = 0;
                if (int.TryParse(Day, out _day))
                    return _day;
                else
                    return 0;
            }
            set
            {
                ParametersDB parametersDb = new ParametersDB();
                string storedValue = parametersDb.Retrieve("UserImporterDay");

                if (storedValue == null)
                    parametersDb.Insert("UserImporterDay", value.ToString(System.Globalization.CultureInfo.InvariantCulture));
                else
                    parametersDb.Update("UserImporterDay", value.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// Stored as a plain integer. A missing row or non-numeric text reads as 2, and nothing is
        /// written back on that path.
        /// </summary>
        public static int AdImportType
        {
            get
            {
                ParametersDB parametersDb = new ParametersDB();
                string value = parametersDb.Retrieve("AdImportType");
                int _TypeImporter = 0;
                if (int.TryParse(value, out _TypeImporter))
                    return _TypeImporter;
                else
                    return 2; //Default do sistema para ImporterType
            }
            set
            {
                ParametersDB parametersDb = new ParametersDB();
                string storedValue = parametersDb.Retrieve("AdImportType");
                if (storedValue == null)
                    parametersDb.Insert("AdImportType", value.ToString());
                else
                    parametersDb.Update("AdImportType", value.ToString());
            }
        }

        /// <summary>
        /// A missing row reads as string.Empty. The setter calls value.ToString(), so assigning
        /// null throws NullReferenceException before any Insert or Update.
        /// </summary>
        public static string AdServerAddress
        {
            get
            {
                ParametersDB parametersDb = new ParametersDB();
                string value = parametersDb.Retrieve("AdServerAddress");
                if (value == null)
                    return string.Empty;
                else
                    return value;
            }
            set
            {
                ParametersDB parametersDb = new ParametersDB();
                string storedValue = parametersDb.Retrieve("AdServerAddress");
                if (storedValue == null)
                    parametersDb.Insert("AdServerAddress", value.ToString());
                else
                    parametersDb.Update("AdServerAddress", value.ToString());
            }
        }

        /// <summary>
        /// Unlike AdServerAddress, the setter hands value to ParametersDB without calling ToString,
        /// so a null value reaches Insert or Update unchanged.
        /// </summary>
        public static string AdDomain
        {
            get
            {
                ParametersDB parametersDb = new ParametersDB();
                string value = parametersDb.Retrieve("AdDomain");
                if (value == null)
                    return string.Empty;
                else
                    return value;
            }
            set
            {
                ParametersDB parametersDb = new ParametersDB();
                string storedValue = parametersDb.Retrieve("AdDomain");
                if (storedValue == null)
                    parametersDb.Insert("AdDomain", value);
                else
                    parametersDb.Update("AdDomain", value);
            }
        }

        /// <summary>
        /// Same pattern as AdDomain: a missing row reads as an empty string, and the value is
        /// passed through unchanged on write.
        /// </summary>
        public static string AdUsername
        {
            get
            {
                ParametersDB parametersDb = new ParametersDB();
                string value = parametersDb.Retrieve("AdUsername");
                if (value == null)
                    return string.Empty;
                else
                    return value;
            }
            set
            {
                ParametersDB parametersDb = new ParametersDB();
                string storedValue = parametersDb.Retrieve("AdUsername");
                if (storedValue == null)
                    parametersDb.Insert("AdUsername", value);
                else
                    parametersDb.Update("AdUsername", value);
            }
        }

        /// <summary>
        /// Empty when no row exists; the path text is not checked in either direction.
        /// </summary>
        public static string AdDirectoryEntryPath
        {
            get
            {
                ParametersDB parametersDb = new ParametersDB();
                string value = parametersDb.Retrieve("AdDirectoryEntryPath");

                if (value == null)
                    return string.Empty;
                else
                    return value;
            }
            set
            {
                ParametersDB parametersDb = new ParametersDB();
                string storedValue = parametersDb.Retrieve("AdDirectoryEntryPath");

                if (storedValue == null)
                    parametersDb.Insert("AdDirectoryEntryPath", value.ToString());
                else
                    parametersDb.Update("AdDirectoryEntryPath", value.ToString());
            }
        }

        /// <summary>
        /// Falls back to "department" only when Retrieve returns null. An empty stored string comes
        /// back empty and is not replaced by the default.
        /// </summary>
        public static string AdPropertyName
        {
            get
            {
                ParametersDB parametersDb = new ParametersDB();
                string value = parametersDb.Retrieve("AdPropertyName");

                if (value == null)
                    return "department";
                else
                    return value;
            }
            set
            {
                ParametersDB parametersDb = new ParametersDB();
                string storedValue = parametersDb.Retrieve("AdPropertyName");

                if (storedValue == null)
                    parametersDb.Insert("AdPropertyName", value.ToString());
                else
                    parametersDb.Update("AdPropertyName", value.ToString());
            }
        }

        /// <summary>
        /// Kept as an int rather than the ActiveDirectoryAccessProvider enum, and the fallback 1
        /// equals ActiveDirectoryFrameworkAccess. Any other stored number, such as 2, comes back
        /// unchanged, because it is not checked against the enum.
        /// </summary>
        public static int AdAccessProvider
        {
            get
            {
                ParametersDB parametersDb = new ParametersDB();
                string value = parametersDb.Retrieve("AdAccessProvider");
                int accessProvider = 0;

                if (int.TryParse(value, out accessProvider))
                    return accessProvider;
                else
                    return 1; //Default do sistema para acessar o AD
            }
            set
            {
                ParametersDB parametersDb = new ParametersDB();
                string storedValue = parametersDb.Retrieve("AdAccessProvider");

                if (storedValue == null)
                    parametersDb.Insert("AdAccessProvider", value.ToString());
                else
                    parametersDb.Update("AdAccessProvider", value.ToString());
            }
        }

        /// <summary>
        /// The row holds whatever Cryptography.Encrypt returns, and the getter runs
        /// Cryptography.Decrypt with the same key string. Both accessors must keep that string
        /// identical, or rows written earlier will no longer decrypt. A missing row returns an
        /// empty string without calling Decrypt.
        /// </summary>
        public static string AdPassword
        {
            get
            {
                ParametersDB parametersDb = new ParametersDB();
                string value = parametersDb.Retrieve("AdPassword");

                if (value == null)
                    return "";
                else 
                    return JalvaTec.Core.Security.Cryptography.Decrypt("ENCRYPTION_KEY_PLACEHOLDER", value);
            }
            set
            {
                ParametersDB parametersDb = new ParametersDB();
                string storedValue = parametersDb.Retrieve("AdPassword");

                if (storedValue == null)
                    parametersDb.Insert("AdPassword", JalvaTec.Core.Security.Cryptography.Encrypt("ENCRYPTION_KEY_PLACEHOLDER", value));
                else
                    parametersDb.Update("AdPassword", JalvaTec.Core.Security.Cryptography.Encrypt("ENCRYPTION_KEY_PLACEHOLDER", value));
            }
        }

        /// <summary>
        /// The setter writes bool.ToString(), which is "True" or "False". bool.TryParse reads these
        /// back case-insensitively and sets its out value to false on failure, so a missing row or
        /// text like "yes" reads as false.
        /// </summary>
        public static bool AdImportUsersWithoutProperty
        {
            get
            {
                ParametersDB parametersDb = new ParametersDB();
                string value = parametersDb.Retrieve("AdImportUsersWithoutProperty");
                bool ImportUsersWithoutProperty = false;

                bool.TryParse(value, out ImportUsersWithoutProperty);

                return ImportUsersWithoutProperty;
            }
            set
            {
                ParametersDB parametersDb = new ParametersDB();
                string storedValue = parametersDb.Retrieve("AdImportUsersWithoutProperty");
                if (storedValue == null)
                    parametersDb.Insert("AdImportUsersWithoutProperty", value.ToString());
                else
                    parametersDb.Update("AdImportUsersWithoutProperty", value.ToString());
            }
        }

        /// <summary>
        /// The stored integer is returned as is, so a stored 0 or negative number passes through.
        /// Only a missing or non-numeric row gives the fallback below.
        /// </summary>
        public static int AdPageSize
        {
            get
            {
                ParametersDB parametersDb = new ParametersDB();
                string value = parametersDb.Retrieve("AdPageSize");
                int page = 0;

                if (int.TryParse(value, out page))
                    return page;
                else
                    return 1000000; //Default do sistema para o pageSize
            }
            set
            {
                ParametersDB parametersDb = new ParametersDB();
                string storedValue = parametersDb.Retrieve("AdPageSize");

                if (storedValue == null)
                    parametersDb.Insert("AdPageSize", value.ToString());
                else
                    parametersDb.Update("AdPageSize", value.ToString());
            }
        }

        /// <summary>
        /// The fallback is the same 0 that int.TryParse leaves in sizeLimit on failure, so a
        /// missing row and a stored "0" read alike.
        /// </summary>
        public static int AdSizeLimit
        {
            get
            {
                ParametersDB parametersDb = new ParametersDB();
                string value = parametersDb.Retrieve("AdSizeLimit");
                int sizeLimit = 0;

                if (int.TryParse(value, out sizeLimit))
                    return sizeLimit;
                else
                    return 0; //Default do sistema para o sizeLimit
            }
            set
            {
                ParametersDB parametersDb = new ParametersDB();
                string storedValue = parametersDb.Retrieve("AdSizeLimit");

                if (storedValue == null)
                    parametersDb.Insert("AdSizeLimit", value.ToString());
                else
                    parametersDb.Update("AdSizeLimit", value.ToString());
            }
        }

        /// <summary>
        /// Integer code with fallback 1 when the row is missing or not a number; the code is not
        /// checked against any set of valid values here.
        /// </summary>
        public static int AdFullNameOrigin
        {
            get
            {
                ParametersDB parametersDb = new ParametersDB();
                string value = parametersDb.Retrieve("AdFullNameOrigin");
                int fullNameOrigin = 0;

                if (int.TryParse(value, out fullNameOrigin))
                    return fullNameOrigin;
                else
                    return 1; //default do sistema
            }
            set
            {
                ParametersDB parametersDb = new ParametersDB();
                string storedValue = parametersDb.Retrieve("AdFullNameOrigin");

                if (storedValue == null)
                    parametersDb.Insert("AdFullNameOrigin", value.ToString());
                else
                    parametersDb.Update("AdFullNameOrigin", value.ToString());
            }
        }

        /// <summary>
        /// Falls back to "Name" only when the row is missing. Stored text is returned exactly as
        /// saved, including its letter case.
        /// </summary>
        public static string AdPropertyFullName
        {
            get
            {
                ParametersDB parametersDb = new ParametersDB();
                string value = parametersDb.Retrieve("AdPropertyFullName");

                if (value == null)
                    return "Name";
                else
                    return value;
            }
            set
            {
                ParametersDB parametersDb = new ParametersDB();
                string storedValue = parametersDb.Retrieve("AdPropertyFullName");

                if (storedValue == null)
                    parametersDb.Insert("AdPropertyFullName", value.ToString());
                else
                    parametersDb.Update("AdPropertyFullName", value.ToString());
            }
        }

        /// <summary>
        /// Same scheme as IntervalType on the separate AdUserImporterType row. A missing row is
        /// written as "None" during the read, so this getter also changes the table.
        /// </summary>
        public static Type AdIntervalType
        {
            get
            {
                ParametersDB parametersDb = new ParametersDB();
                string value = parametersDb.Retrieve("AdUserImporterType");

                if (value != null)
                    return (Type)Enum.Parse(typeof(Type), value);
                else
                {
                    // Goes through the setter's Retrieve check and inserts the row, as in
                    // IntervalType.
                    AdIntervalType = Type.None;
                    return Type.None;
                }

            }
            set
            {
                ParametersDB parametersDb = new ParametersDB();
                string storedValue = parametersDb.Retrieve("AdUserImporterType");

                if (storedValue == null)
                    parametersDb.Insert("AdUserImporterType", value.ToString());
                else
                    parametersDb.Update("AdUserImporterType", value.ToString());
            }
        }

        /// <summary>
        /// Unlike Hour, this value is written with ToShortTimeString and read with
        /// Convert.ToDateTime, both under the current thread culture. The text therefore follows
        /// regional settings, for example "2:07 PM" under en-US and "14:07" under fr-FR, and
        /// reading it back relies on a compatible culture. Seconds are dropped, and the date part
        /// read back is today's.
        /// </summary>
        public static DateTime AdHour
        {
            get
            {
                ParametersDB parametersDb = new ParametersDB();
                string hour = parametersDb.Retrieve("AdUserImporterHour");

                if (hour == null)
                    return DateTime.MinValue;
                else
                    return Convert.ToDateTime(hour);

            }
            set
            {
                ParametersDB parametersDb = new ParametersDB();
                string storedValue = parametersDb.Retrieve("AdUserImporterHour");

                if (storedValue == null)
                    parametersDb.Insert("AdUserImporterHour", value.ToShortTimeString());
                else
                    parametersDb.Update("AdUserImporterHour", value.ToShortTimeString());
            }
        }

        /// <summary>
        /// Parses like Day, with 0 for a missing or non-numeric row, but the setter formats the
        /// number with the current culture rather than the invariant one.
        /// </summary>
        public static int AdDay
        {
            get
            {
                ParametersDB parametersDb = new ParametersDB();
                string Day = parametersDb.Retrieve("AdUserImporterDay");
                int _day = 0;
                if (int.TryParse(Day, out _day))
                    return _day;
                else
                    return 0;
            }
            set
            {
                ParametersDB parametersDb = new ParametersDB();
                string storedValue = parametersDb.Retrieve("AdUserImporterDay");

                if (storedValue == null)
                    parametersDb.Insert("AdUserImporterDay", value.ToString());
                else
                    parametersDb.Update("AdUserImporterDay", value.ToString());
            }
        }

        /// <summary>
        /// Uses the same invariant "yyyy/MM/dd HH:mm:ss" format as LastExecution, but its own
        /// LastExecutionUserImporterByCSV row. The two last-run times are stored and updated
        /// independently.
        /// </summary>
        public static DateTime AdLastExecution
        {
            get
            {
                ParametersDB parametersDb = new ParametersDB();
                string Last = parametersDb.Retrieve("LastExecutionUserImporterByCSV");

                if (Last == null)
                    return DateTime.MinValue;
                else
                    return Convert.ToDateTime(Last, System.Globalization.CultureInfo.InvariantCulture);

            }
            set
            {
                ParametersDB parametersDb = new ParametersDB();
                string storedValue = parametersDb.Retrieve("LastExecutionUserImporterByCSV");

                if (storedValue == null)
                    parametersDb.Insert("LastExecutionUserImporterByCSV", value.ToString("yyyy/MM/dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture));
                else
                    parametersDb.Update("LastExecutionUserImporterByCSV", value.ToString("yyyy/MM/dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// Free text with fallback "NoHistory" when the row is missing; any other stored string is
        /// returned without being checked against a known set.
        /// </summary>
        public static string AdHistoryAccounting
        {
            get
            {
                ParametersDB parametersDb = new ParametersDB();
                string value = parametersDb.Retrieve("AdHistoryAccounting");

                if (value == null)
                    return "NoHistory";
                else
                    return value;
            }
            set
            {
                ParametersDB parametersDb = new ParametersDB();
                string storedValue = parametersDb.Retrieve("AdHistoryAccounting");

                if (storedValue == null)
                    parametersDb.Insert("AdHistoryAccounting", value.ToString());
                else
                    parametersDb.Update("AdHistoryAccounting", value.ToString());
            }
        }

        /// <summary>
        /// Empty when the row is missing; like AdDomain, the setter passes value through without
        /// calling ToString.
        /// </summary>
        public static string ADCodePropertie
        {
              get
            {
                ParametersDB parametersDb = new ParametersDB();
                string value = parametersDb.Retrieve("ADCodePropertie");

                if (value == null)
                    return string.Empty;
                else 
                    return value;
            }
            set
            {
                ParametersDB parametersDb = new ParametersDB();
                string storedValue = parametersDb.Retrieve("ADCodePropertie");

                if (storedValue == null)
                    parametersDb.Insert("ADCodePropertie", value);
                else
                    parametersDb.Update("ADCodePropertie",value);
            }

        }

        /// <summary>
        /// Follows the same bool.TryParse rule as AdImportUsersWithoutProperty on the
        /// ADIsToImportAccounts row: false when missing or unparseable.
        /// </summary>
        public static bool ADIsToImportAccounts
        {
            get
            {
                ParametersDB parametersDb = new ParametersDB();
                string value = parametersDb.Retrieve("ADIsToImportAccounts");
                bool isToImportAccounts = false;

                bool.TryParse(value, out isToImportAccounts);

                return isToImportAccounts;
            }
            set
            {
                ParametersDB parametersDb = new ParametersDB();
                string storedValue = parametersDb.Retrieve("ADIsToImportAccounts");
                if (storedValue == null)
                    parametersDb.Insert("ADIsToImportAccounts", value.ToString());
                else
                    parametersDb.Update("ADIsToImportAccounts", value.ToString());
            }
        }

        /// <summary>
        /// Returns "" on a missing row, the same value as the string.Empty used by the other string
        /// settings.
        /// </summary>
        public static string AdBaseDN
        {
            get
            {
                ParametersDB parametersDb = new ParametersDB();
                string value = parametersDb.Retrieve("AdBaseDN");

                if (value == null)
                    return "";
                else 
                    return value;
            }
            set
            {
                ParametersDB parametersDb = new ParametersDB();
                string storedValue = parametersDb.Retrieve("AdBaseDN");

                if (storedValue == null)
                    parametersDb.Insert("AdBaseDN", value.ToString());
                else
                    parametersDb.Update("AdBaseDN", value.ToString());
            }
        }
        
        /// <summary>
        /// false unless the row parses as true. It is stored and read separately from ADPort, so
        /// setting one does not change the other.
        /// </summary>
        public static bool ADUseSSL
        {
            get
            {
                ParametersDB parametersDb = new ParametersDB();
                string value = parametersDb.Retrieve("ADUseSSL");
                bool useSSL = false;

                bool.TryParse(value, out useSSL);

                return useSSL;
            }
            set
            {
                ParametersDB parametersDb = new ParametersDB();
                string storedValue = parametersDb.Retrieve("ADUseSSL");
                if (storedValue == null)
                    parametersDb.Insert("ADUseSSL", value.ToString());
                else
                    parametersDb.Update("ADUseSSL", value.ToString());
            }
        }

        /// <summary>
        /// Same boolean rule: only text that bool.TryParse accepts as true, such as "True" or
        /// "true", turns this on.
        /// </summary>
        public static bool ADValidateCertificate
        {
            get
            {
                ParametersDB parametersDb = new ParametersDB();
                string value = parametersDb.Retrieve("ADValidateCertificate");
                bool validateCertificate = false;

                bool.TryParse(value, out validateCertificate);

                return validateCertificate;
            }
            set
            {
                ParametersDB parametersDb = new ParametersDB();
                string storedValue = parametersDb.Retrieve("ADValidateCertificate");
                if (storedValue == null)
                    parametersDb.Insert("ADValidateCertificate", value.ToString());
                else
                    parametersDb.Update("ADValidateCertificate", value.ToString());
            }
        }

        /// <summary>
        /// Falls back to 389, the standard LDAP port, when the row is missing or not a number. A
        /// stored value is returned without any range check.
        /// </summary>
        public static int ADPort
        {
            get
            {
                ParametersDB parametersDb = new ParametersDB();
                string value = parametersDb.Retrieve("ADPort");
                int port = 0;

                if (int.TryParse(value, out port))
                    return port;
                else
                    return 389;
            }
            set
            {
                ParametersDB parametersDb = new ParametersDB();
                string storedValue = parametersDb.Retrieve("ADPort");
                if (storedValue == null)
                    parametersDb.Insert("ADPort", value.ToString());
                else
                    parametersDb.Update("ADPort", value.ToString());
            }
        }
    }


}
