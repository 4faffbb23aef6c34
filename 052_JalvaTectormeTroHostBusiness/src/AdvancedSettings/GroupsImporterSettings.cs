/*
 * Stores the group importer's configuration as text parameters through ParametersDB and exposes
 * each one as a static property. Nothing is cached, so every read and write goes to the store.
 * Each database-backed getter opens a new ParametersDB, reads one key and converts the text. When
 * the key is missing, it returns a fixed default (DateTime.MinValue, 0, -1, 1, false or an empty
 * string); numbers and flags also fall back to that default when unparseable. Every setter first
 * checks whether the key exists, then inserts or updates it. The password is held encrypted, and
 * one flag comes from the registry rather than the database.
 */
using System;
using JalvaTec.tormeTro.Host.Business.DataAccess;
using System.Globalization;
using JalvaTec.Core.Security;
using JalvaTec.Core.Win32;
namespace JalvaTec.tormeTro.Host.Business.AdvancedSettings
{
    /// <summary>
    /// All members are static, so callers use the class name directly. Two properties reading the
    /// same key see whatever the store holds at that moment, because no value is kept between
    /// calls.
    /// </summary>
    public class GroupsImporterSettings : Settings
    {
        /// <summary>
        /// The new modifier hides a member named Type inherited from Settings. Because None starts
        /// at 1, Daily, Weekly and Monthly are 2, 3 and 4. IntervalType stores the member name
        /// rather than the number, so renaming a member leaves existing stored values unparseable.
        /// </summary>
        public new enum Type { None = 1, Daily, Weekly, Monthly }
        /// <summary>
        /// Timestamp kept under the key LastExecutionGroupsImporter, written with seconds and read
        /// back with the invariant culture.
        /// </summary>
        public static DateTime LastExecution
        {
            get
            {
                ParametersDB parametersDB = new ParametersDB();

                string dataHora = parametersDB.Retrieve("LastExecutionGroupsImporter");

                if (dataHora == null)
                {
                    // A missing key yields DateTime.MinValue, which compares earlier than any real
                    // timestamp, so elapsed-time checks against it always see a long gap.
                    return DateTime.MinValue;
                }

                // Unlike the numeric and boolean getters, no fallback applies here: stored text
                // that is not a valid date throws FormatException.
                return Convert.ToDateTime(dataHora, CultureInfo.InvariantCulture);
            }
            set
            {
                ParametersDB parametersDB = new ParametersDB();
                // Insert creates a parameter and Update changes an existing one, so presence is
                // checked first. The first assignment creates the row, and later ones overwrite
                // it.
                if (parametersDB.Retrieve("LastExecutionGroupsImporter") == null)
                {
                    // The invariant culture makes the slashes and colons literal on any machine
                    // culture, matching the invariant parse in the getter. For example, 13:05:09
                    // is stored with its seconds kept.
                    parametersDB.Insert("LastExecutionGroupsImporter", value.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture));
                }
                else
                {
                    parametersDB.Update("LastExecutionGroupsImporter", value.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture));
                }
            }
        }
        /// <summary>
        /// Scheduling interval kept under GroupImporterType as an enum member name.
        /// </summary>
        public static Type IntervalType
        {
            get
            {
                ParametersDB parametersDB = new ParametersDB();

                string intervalType = parametersDB.Retrieve("GroupImporterType");
                if (intervalType != null)
                {
                    // Enum.Parse here is case-sensitive and throws ArgumentException for a name
                    // that is not a member. It also accepts numeric text, so a stored 3 reads as
                    // Weekly.
                    return (Type)Enum.Parse(typeof(Type), intervalType);
                }
                else
                {
                    // When nothing is stored, the setter writes None first. The parameter then
                    // exists, and later reads take the parse branch.
                    IntervalType = Type.None;
                    return Type.None;
                }
            }
            set
            {
                ParametersDB parametersDB = new ParametersDB();
                if (parametersDB.Retrieve("GroupImporterType") == null)
                {
                    // Enum ToString writes the member name, e.g. Monthly, which is the form the
                    // getter's Enum.Parse reads back.
                    parametersDB.Insert("GroupImporterType", value.ToString());
                }
                else
                {
                    parametersDB.Update("GroupImporterType", value.ToString());
                }
            }
        }
        /// <summary>
        /// Time of day for the scheduled run, stored under GroupImporterHour.
        /// </summary>
        public static DateTime Hour
        {
            get
            {
                ParametersDB parametersDB = new ParametersDB();
                string hora = parametersDB.Retrieve("GroupImporterHour");
                if (hora == null)
                {
                    return DateTime.MinValue;
                }
                // The stored text has no date part, so Convert.ToDateTime fills in the current
                // date. A stored 14:30 reads back as today at 14:30, and only the time component
                // carries the setting.
                return Convert.ToDateTime(hora, CultureInfo.InvariantCulture);
            }
            set
            {
                ParametersDB parametersDB = new ParametersDB();
                if (parametersDB.Retrieve("GroupImporterHour") == null)
                {
                    // HH:mm keeps hours and minutes only, so a value of 14:30:59 is stored and
                    // read back as 14:30.
                    parametersDB.Insert("GroupImporterHour", value.ToString("HH:mm", CultureInfo.InvariantCulture));
                }
                else
                {
                    parametersDB.Update("GroupImporterHour", value.ToString("HH:mm", CultureInfo.InvariantCulture));
                }
            }
        }
        /// <summary>
        /// Day number used with the interval type, stored under GroupImporterDay. No range check is
        /// made on read or write.
        /// </summary>
        public static int Day
        {
            get
            {
                ParametersDB parametersDB = new ParametersDB();
                string dia = parametersDB.Retrieve("GroupImporterDay");

                int defaultValue = 0;

                int day;
                // int.TryParse returns false for null as well as for non-numeric text, so both a
                // missing key and a bad value end up at the default 0.
                if (int.TryParse(dia, out day))
                {
                    return day;
                }

                return defaultValue;
            }
            set
            {

                ParametersDB parametersDB = new ParametersDB();
                if (parametersDB.Retrieve("GroupImporterDay") == null)
                {
                    parametersDB.Insert("GroupImporterDay", value.ToString());
                }
                else
                {
                    parametersDB.Update("GroupImporterDay", value.ToString());
                }
            }
        }
        /// <summary>
        /// Stored as True or False by bool.ToString.
        /// </summary>
        public static bool GroupFirstColumnIsName
        {
            get
            {
                ParametersDB parametersDB = new ParametersDB();
                string groupIsFirst = parametersDB.Retrieve("GroupFirstColumnIsName");
                bool groupIsFirstColumn = false;
                // The return value is ignored. On failure, TryParse sets the out value to false,
                // so a missing key or any text other than true/false in any letter case reads as
                // false.
                bool.TryParse(groupIsFirst, out groupIsFirstColumn);

                return groupIsFirstColumn;
            }
            set
            {
                ParametersDB parametersDB = new ParametersDB();
                if (parametersDB.Retrieve("GroupFirstColumnIsName") == null)
                {
                    parametersDB.Insert("GroupFirstColumnIsName", value.ToString());
                }
                else
                {
                    parametersDB.Update("GroupFirstColumnIsName", value.ToString());
                }
            }
        }
        /// <summary>
        /// Column number for the group, stored under GroupColumn. The default -1 distinguishes "not
        /// configured" from 0 and every positive number.
        /// </summary>
        public static int GroupColumn
        {
            get
            {
                ParametersDB parametersDB = new ParametersDB();
                string numero = parametersDB.Retrieve("GroupColumn");

                int defaultValue = -1;

                int grupoColuna;
                // A missing or non-integer value falls through to -1. A negative number that was
                // stored explicitly is returned as is.
                if (int.TryParse(numero, out grupoColuna))
                {
                    return grupoColuna;
                }

                return defaultValue;
            }
            set
            {

                ParametersDB parametersDB = new ParametersDB();
                if (parametersDB.Retrieve("GroupColumn") == null)
                {
                    parametersDB.Insert("GroupColumn", value.ToString());
                }
                else
                {
                    parametersDB.Update("GroupColumn", value.ToString());
                }
            }
        }
        /// <summary>
        /// Same -1 default and parsing as GroupColumn, kept under the key DomainColumn.
        /// </summary>
        public static int DomainColumn
        {
            get
            {
                ParametersDB parametersDB = new ParametersDB();
                string numero = parametersDB.Retrieve("DomainColumn");

                int defaultValue = -1;

                int domainColuna;
                if (int.TryParse(numero, out domainColuna))
                {
                    return domainColuna;
                }

                return defaultValue;
            }
            set
            {

                ParametersDB parametersDB = new ParametersDB();
                if (parametersDB.Retrieve("DomainColumn") == null)
                {
                    parametersDB.Insert("DomainColumn", value.ToString());
                }
                else
                {
                    parametersDB.Update("DomainColumn", value.ToString());
                }
            }
        }
        /// <summary>
        /// Same -1 default and parsing as GroupColumn, kept under the key FullNameColumn.
        /// </summary>
        public static int FullNameColumn
        {
            get
            {
                ParametersDB parametersDB = new ParametersDB();
                string numero = parametersDB.Retrieve("FullNameColumn");

                int defaultValue = -1;

                int domainColuna;
                if (int.TryParse(numero, out domainColuna))
                {
                    return domainColuna;
                }

                return defaultValue;
            }
            set
            {

                ParametersDB parametersDB = new ParametersDB();
                if (parametersDB.Retrieve("FullNameColumn") == null)
                {
                    parametersDB.Insert("FullNameColumn", value.ToString());
                }
                else
                {
                    parametersDB.Update("FullNameColumn", value.ToString());
                }
            }
        }
        /// <summary>
        /// Same -1 default and parsing as GroupColumn, kept under the key LoginColumn.
        /// </summary>
        public static int LoginColumn
        {
            get
            {
                ParametersDB parametersDB = new ParametersDB();
                string numero = parametersDB.Retrieve("LoginColumn");

                int defaultValue = -1;

                int domainColuna;
                if (int.TryParse(numero, out domainColuna))
                {
                    return domainColuna;
                }

                return defaultValue;
            }
            set
            {

                ParametersDB parametersDB = new ParametersDB();
                if (parametersDB.Retrieve("LoginColumn") == null)
                {
                    parametersDB.Insert("LoginColumn", value.ToString());
                }
                else
                {
                    parametersDB.Update("LoginColumn", value.ToString());
                }
            }
        }
        /// <summary>
        /// Same -1 default and parsing as GroupColumn, kept under the key EmailColumn.
        /// </summary>
        public static int EmailColumn
        {
            get
            {
                ParametersDB parametersDB = new ParametersDB();
                string numero = parametersDB.Retrieve("EmailColumn");

                int defaultValue = -1;

                int emailColuna;
                if (int.TryParse(numero, out emailColuna))
                {
                    return emailColuna;
                }

                return defaultValue;
            }
            set
            {

                ParametersDB parametersDB = new ParametersDB();
                if (parametersDB.Retrieve("EmailColumn") == null)
                {
                    parametersDB.Insert("EmailColumn", value.ToString());
                }
                else
                {
                    parametersDB.Update("EmailColumn", value.ToString());
                }
            }
        }

        /// <summary>
        /// Account name under AdGroupImporterUser. A missing key reads as an empty string, never
        /// null.
        /// </summary>
        public static string AdUser
        {
            get
            {
                ParametersDB parametersDB = new ParametersDB();
                string adUser = parametersDB.Retrieve("AdGroupImporterUser");
                if (adUser == null)
                {
                    return string.Empty;
                }
                else
                {
                    return adUser;
                }
            }
            set
            {
                ParametersDB parametersDB = new ParametersDB();
                if (parametersDB.Retrieve("AdGroupImporterUser") == null)
                {
                    // value.ToString() on a null string throws NullReferenceException, so
                    // assigning null fails before anything is written.
                    parametersDB.Insert("AdGroupImporterUser", value.ToString());
                }
                else
                {
                    parametersDB.Update("AdGroupImporterUser", value.ToString());
                }
            }
        }

        /// <summary>
        /// Domain under AdGroupImporterDomain, with the same empty-string default and null
        /// behaviour as AdUser.
        /// </summary>
        public static string AdDomain
        {
            get
            {
                ParametersDB parametersDB = new ParametersDB();
                string adDomain = parametersDB.Retrieve("AdGroupImporterDomain");
                if (adDomain == null)
                {
                    return string.Empty;
                }
                else
                {
                    return adDomain;
                }
            }
            set
            {
                ParametersDB parametersDB = new ParametersDB();
                if (parametersDB.Retrieve("AdGroupImporterDomain") == null)
                {
                    parametersDB.Insert("AdGroupImporterDomain", value.ToString());
                }
                else
                {
                    parametersDB.Update("AdGroupImporterDomain", value.ToString());
                }
            }
        }

        /// <summary>
        /// Only ciphertext is kept under AdGroupImporterPassword. The getter passes the same key
        /// string to Decrypt that the setter passes to Encrypt, so the two calls must stay paired.
        /// </summary>
        public static string AdPass
        {
            get
            {
                ParametersDB parametersDB = new ParametersDB();
                string adPass = parametersDB.Retrieve("AdGroupImporterPassword");
                if (adPass == null)
                {
                    // A missing key returns an empty string without calling Decrypt.
                    return "";
                }
                else
                {
                    return Cryptography.Decrypt("<ENCRYPTION_KEY>", adPass);
                }
            }
            set
            {
                ParametersDB parametersDB = new ParametersDB();
                if (parametersDB.Retrieve("AdGroupImporterPassword") == null)
                {
                    // The plain value goes to Encrypt without a ToString call. Each assignment
                    // re-encrypts and replaces the stored text.
                    parametersDB.Insert("AdGroupImporterPassword", Cryptography.Encrypt("<ENCRYPTION_KEY>", value));
                }
                else
                {
                    parametersDB.Update("AdGroupImporterPassword", Cryptography.Encrypt("<ENCRYPTION_KEY>", value));
                }
            }
        }

        /// <summary>
        /// Flag under AdGroupImportUsers. It reads as false when missing or not true/false.
        /// </summary>
        public static bool AdGroupImportUsers
        {
            get
            {
                ParametersDB parametersDB = new ParametersDB();
                string adImportUsers = parametersDB.Retrieve("AdGroupImportUsers");
                bool result = false;
                bool.TryParse(adImportUsers, out result);

                return result;
            }
            set
            {
                ParametersDB parametersDB = new ParametersDB();
                if (parametersDB.Retrieve("AdGroupImportUsers") == null)
                {
                    parametersDB.Insert("AdGroupImportUsers", value.ToString());
                }
                else
                {
                    parametersDB.Update("AdGroupImportUsers", value.ToString());
                }
            }
        }
        /// <summary>
        /// Flag under IsToIncludeEmptyGroups, with the same false default as the other TryParse
        /// flags.
        /// </summary>
        public static bool IsToIncludeEmptyGroups
        {
            get
            {
                ParametersDB parametersDB = new ParametersDB();
                string isToincludeEmptyGroups = parametersDB.Retrieve("IsToIncludeEmptyGroups");
                bool isToincludeEmptyGroupsBool = false;
                bool.TryParse(isToincludeEmptyGroups, out isToincludeEmptyGroupsBool);

                return isToincludeEmptyGroupsBool;
            }
            set
            {
                ParametersDB parametersDB = new ParametersDB();
                if (parametersDB.Retrieve("IsToIncludeEmptyGroups") == null)
                {
                    parametersDB.Insert("IsToIncludeEmptyGroups", value.ToString());
                }
                else
                {
                    parametersDB.Update("IsToIncludeEmptyGroups", value.ToString());
                }
            }
        }
        /// <summary>
        /// The key is IsFromFileImporter, not the property name, so any other code touching this
        /// parameter must use that spelling.
        /// </summary>
        public static bool IsFromFile
        {
            get
            {
                ParametersDB parametersDB = new ParametersDB();
                string isFromFileImporter = parametersDB.Retrieve("IsFromFileImporter");
                bool isFromFileImporterBool = false;
                bool.TryParse(isFromFileImporter, out isFromFileImporterBool);

                return isFromFileImporterBool;
            }
            set
            {
                ParametersDB parametersDB = new ParametersDB();
                if (parametersDB.Retrieve("IsFromFileImporter") == null)
                {
                    parametersDB.Insert("IsFromFileImporter", value.ToString());
                }
                else
                {
                    parametersDB.Update("IsFromFileImporter", value.ToString());
                }
            }
        }
        /// <summary>
        /// Flag under IsToImporterUsers. It reads as false when missing or unparseable.
        /// </summary>
        public static bool IsToImporterUsers
        {
            get
            {
                ParametersDB parametersDB = new ParametersDB();
                string isToImporterUsers = parametersDB.Retrieve("IsToImporterUsers");
                bool isToImporterUsersBool = false;
                bool.TryParse(isToImporterUsers, out isToImporterUsersBool);

                return isToImporterUsersBool;
            }
            set
            {
                ParametersDB parametersDB = new ParametersDB();
                if (parametersDB.Retrieve("IsToImporterUsers") == null)
                {
                    parametersDB.Insert("IsToImporterUsers", value.ToString());
                }
                else
                {
                    parametersDB.Update("IsToImporterUsers", value.ToString());
                }
            }
        }
        /// <summary>
        /// Flag under IsToImportOUs. It reads as false when missing or unparseable.
        /// </summary>
        public static bool IsToImportOUs
        {
            get
            {
                ParametersDB parametersDB = new ParametersDB();
                string isToImportOUs = parametersDB.Retrieve("IsToImportOUs");
                bool isToImportOUsBool = false;
                bool.TryParse(isToImportOUs, out isToImportOUsBool);

                return isToImportOUsBool;
            }
            set
            {
                ParametersDB parametersDB = new ParametersDB();
                if (parametersDB.Retrieve("IsToImportOUs") == null)
                {
                    parametersDB.Insert("IsToImportOUs", value.ToString());
                }
                else
                {
                    parametersDB.Update("IsToImportOUs", value.ToString());
                }
            }
        }
        /// <summary>
        /// Flag under IsToImportADGroups. It reads as false when missing or unparseable.
        /// </summary>
        public static bool IsToImportADGroups
        {
            get
            {
                ParametersDB parametersDB = new ParametersDB();
                string isToImportADGroups = parametersDB.Retrieve("IsToImportADGroups");
                bool isToImportADGroupsBool = false;
                bool.TryParse(isToImportADGroups, out isToImportADGroupsBool);

                return isToImportADGroupsBool;
            }
            set
            {
                ParametersDB parametersDB = new ParametersDB();
                if (parametersDB.Retrieve("IsToImportADGroups") == null)
                {
                    parametersDB.Insert("IsToImportADGroups", value.ToString());
                }
                else
                {
                    parametersDB.Update("IsToImportADGroups", value.ToString());
                }
            }
        }

        /// <summary>
        /// Provider number under AdGroupsImporterAccessProvider. Unlike the column properties, its
        /// default is 1, not -1.
        /// </summary>
        public static int AdAccessProvider
        {
            get
            {
                ParametersDB parametersDB = new ParametersDB();
                string numero = parametersDB.Retrieve("AdGroupsImporterAccessProvider");

                int defaultValue = 1;

                int AdAccessProvider;
                if (int.TryParse(numero, out AdAccessProvider))
                {
                    return AdAccessProvider;
                }

                return defaultValue;
            }
            set
            {

                ParametersDB parametersDB = new ParametersDB();
                if (parametersDB.Retrieve("AdGroupsImporterAccessProvider") == null)
                {
                    parametersDB.Insert("AdGroupsImporterAccessProvider", value.ToString());
                }
                else
                {
                    parametersDB.Update("AdGroupsImporterAccessProvider", value.ToString());
                }
            }
        }
        /// <summary>
        /// The key uses the AdGroupsImporter prefix, while the user, domain and password keys use
        /// AdGroupImporter. Each must be written exactly as it appears. A missing key reads as an
        /// empty string.
        /// </summary>
        public static string AdServerAddress
        {
            get
            {
                ParametersDB parametersDB = new ParametersDB();
                string adUser = parametersDB.Retrieve("AdGroupsImporterServerAddress");
                if (adUser == null)
                {
                    return string.Empty;
                }
                else
                {
                    return adUser;
                }
            }
            set
            {
                ParametersDB parametersDB = new ParametersDB();
                if (parametersDB.Retrieve("AdGroupsImporterServerAddress") == null)
                {
                    parametersDB.Insert("AdGroupsImporterServerAddress", value.ToString());
                }
                else
                {
                    parametersDB.Update("AdGroupsImporterServerAddress", value.ToString());
                }
            }
        }
        /// <summary>
        /// Base DN under AdGroupsImporterBaseDN. A missing key reads as an empty string.
        /// </summary>
        public static string AdBaseDN
        {
            get
            {
                ParametersDB parametersDB = new ParametersDB();
                string adDomain = parametersDB.Retrieve("AdGroupsImporterBaseDN");
                if (adDomain == null)
                {
                    return "";
                }
                else
                {
                    return adDomain;
                }
            }
            set
            {
                ParametersDB parametersDB = new ParametersDB();
                if (parametersDB.Retrieve("AdGroupsImporterBaseDN") == null)
                {
                    parametersDB.Insert("AdGroupsImporterBaseDN", value.ToString());
                }
                else
                {
                    parametersDB.Update("AdGroupsImporterBaseDN", value.ToString());
                }
            }
        }

        /// <summary>
        /// Identifica se o tormeTro está configurado para replicar a hierarquia de Groups 
        /// do AD para o tormeTro. HKEY_LOCAL_MACHINE\Software\JalvaTec\tormeTro\Host\ImportGroupsFromGroup
        /// </summary>
        public static bool ImportGroupsFromGroup
        {
            // Read-only, and backed by the registry rather than ParametersDB, so it cannot be
            // changed through this class.
            get
            {
                // The result is converted to text and trimmed, so surrounding spaces are ignored.
                // The final argument is the string false, which on its own compares as not
                // enabled.
                string importGroupsFromGroups = Registry.Read(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "ImportGroupsFromGroup", "false").ToString().Trim();
                // Only true in any letter case, or exactly 1, enables the setting. Anything else,
                // such as yes, 2 or an empty string, reads as false.
                return importGroupsFromGroups.Equals("true", StringComparison.InvariantCultureIgnoreCase) ||
                            importGroupsFromGroups.Equals("1");
            }
        }
    }
}
