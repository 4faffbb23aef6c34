/*
 * Stores the physical-access importer's configuration as text parameters through ParametersDB,
 * with one static property per key and no caching. Each getter opens a new ParametersDB and
 * converts what it reads. Several string getters here hand back the stored text unchanged, with no
 * empty-string substitution. The interval type and expiration date write a default back when their
 * key is missing. Setters check for the key and then insert or update it, and the AD password is
 * stored encrypted and decrypted on every read.
 */
using System;
using System.Globalization;
using JalvaTec.tormeTro.Host.Business.DataAccess;
using JalvaTec.Core.Security;
namespace JalvaTec.tormeTro.Host.Business.AdvancedSettings
{
    /// <summary>
    /// All members are static and read or write the store directly on every access.
    /// </summary>
    public class PhysicalAccessSettings : Settings
    {

        /// <summary>
        /// This is a separate nested type from GroupsImporterSettings.Type, with the same members
        /// and numbers. Values are stored by name, e.g. Daily.
        /// </summary>
        public new enum Type { None = 1, Daily, Weekly, Monthly }
        public static DateTime LastExecution
        {
            get
            {
                ParametersDB parametersDB = new ParametersDB();
                // Keys in this class mix the prefixes PhysicalAcces and PhysicalAccess. Each key
                // must be used exactly as written, or reads and writes will address a different
                // parameter.
                string dataHora = parametersDB.Retrieve("PhysicalAccesImporterLastExecution");
                if (dataHora == null)
                {
                    // A missing key returns DateTime.MinValue, earlier than any real run.
                    return DateTime.MinValue;
                }
                // Text that is not a valid date throws FormatException; no default is applied
                // here.
                return Convert.ToDateTime(dataHora, CultureInfo.InvariantCulture);
            }
            set
            {
                ParametersDB parametersDB = new ParametersDB();
                if (parametersDB.Retrieve("PhysicalAccesImporterLastExecution") == null)
                {
                    // yyyy/MM/dd HH:mm drops seconds, so a run at 08:15:42 reads back as 08:15:00.
                    // Any comparison with the stored value loses sub-minute precision.
                    parametersDB.Insert("PhysicalAccesImporterLastExecution", value.ToString("yyyy/MM/dd HH:mm", CultureInfo.InvariantCulture));
                }
                else
                {
                    parametersDB.Update("PhysicalAccesImporterLastExecution", value.ToString("yyyy/MM/dd HH:mm", CultureInfo.InvariantCulture));
                }
            }
        }
        public static Type IntervalType
        {
            get
            {
                ParametersDB parametersDB = new ParametersDB();
                string intervalType = parametersDB.Retrieve("PhysicalAccesImporterType");
                if (intervalType != null)
                {
                    // Case-sensitive parse of the stored member name. Numeric text such as 2 also
                    // parses, giving Daily.
                    return (Type)Enum.Parse(typeof(Type), intervalType);
                }
                else
                {
                    // When nothing is stored, the setter is called to create the key as None, so
                    // later reads parse it.
                    IntervalType = Type.None;
                    return Type.None;
                }
            }
            set
            {
                ParametersDB parametersDB = new ParametersDB();
                if (parametersDB.Retrieve("PhysicalAccesImporterType") == null)
                {
                    parametersDB.Insert("PhysicalAccesImporterType", value.ToString());
                }
                else
                {
                    parametersDB.Update("PhysicalAccesImporterType", value.ToString());
                }
            }
        }
        public static DateTime Hour
        {
            get
            {
                ParametersDB parametersDB = new ParametersDB();
                string hora = parametersDB.Retrieve("PhysicalAccesImporterHour");
                if (hora == null)
                {
                    return DateTime.MinValue;
                }
                // Only HH:mm is stored, so parsing fills in the current date. A stored 06:00 reads
                // as today at 06:00.
                return Convert.ToDateTime(hora, CultureInfo.InvariantCulture);
            }
            set
            {
                ParametersDB parametersDB = new ParametersDB();
                if (parametersDB.Retrieve("PhysicalAccesImporterHour") == null)
                {
                    parametersDB.Insert("PhysicalAccesImporterHour", value.ToString("HH:mm", CultureInfo.InvariantCulture));
                }
                else
                {
                    parametersDB.Update("PhysicalAccesImporterHour", value.ToString("HH:mm", CultureInfo.InvariantCulture));
                }
            }
        }
        public static int Day
        {
            get
            {
                ParametersDB parametersDB = new ParametersDB();
                string dia = parametersDB.Retrieve("PhysicalAccesImporterDay");
                int day;

                int defaultValue = 0;

                // A missing key gives null, which TryParse rejects like any non-numeric text, so
                // both return 0.
                if (int.TryParse(dia, out day))
                {
                    return day;
                }

                return defaultValue;
            }
            set
            {

                ParametersDB parametersDB = new ParametersDB();
                if (parametersDB.Retrieve("PhysicalAccesImporterDay") == null)
                {
                    // The invariant culture gives plain digits that the getter's int.TryParse
                    // reads back.
                    parametersDB.Insert("PhysicalAccesImporterDay", value.ToString(CultureInfo.InvariantCulture));
                }
                else
                {
                    parametersDB.Update("PhysicalAccesImporterDay", value.ToString(CultureInfo.InvariantCulture));
                }
            }
        }

        public static string AdLoggon
        {
            get
            {
                ParametersDB parametersDB = new ParametersDB();
                // Retrieve's result is returned unchanged, so a missing key is not turned into an
                // empty string as BaseDN does.
                return (parametersDB.Retrieve("PhysicalAccessAdLoggon"));
            }
            set
            {
                ParametersDB parametersDB = new ParametersDB();
                if (parametersDB.Retrieve("PhysicalAccessAdLoggon") == null)
                {
                    // ToString with a format provider returns the same string instance, so the
                    // text is stored as given. A null value throws NullReferenceException before
                    // the write.
                    parametersDB.Insert("PhysicalAccessAdLoggon", value.ToString(CultureInfo.InvariantCulture));
                }
                else
                {
                    parametersDB.Update("PhysicalAccessAdLoggon", value.ToString(CultureInfo.InvariantCulture));
                }
            }
        }
        public static string AdFullName
        {
            get
            {
                ParametersDB parametersDB = new ParametersDB();
                // Returned as stored, with no empty-string default. The setter follows the same
                // pattern as AdLoggon.
                return (parametersDB.Retrieve("PhysicalAccessAdFullName"));
            }
            set
            {
                ParametersDB parametersDB = new ParametersDB();
                if (parametersDB.Retrieve("PhysicalAccessAdFullName") == null)
                {
                    parametersDB.Insert("PhysicalAccessAdFullName", value.ToString(CultureInfo.InvariantCulture));
                }
                else
                {
                    parametersDB.Update("PhysicalAccessAdFullName", value.ToString(CultureInfo.InvariantCulture));
                }
            }
        }
        public static string AdMail
        {
            get
            {
                ParametersDB parametersDB = new ParametersDB();
                // Returned as stored, with no empty-string default. A null assignment throws in
                // the setter.
                return (parametersDB.Retrieve("PhysicalAccessAdMail"));
            }
            set
            {
                ParametersDB parametersDB = new ParametersDB();
                if (parametersDB.Retrieve("PhysicalAccessAdMail") == null)
                {
                    parametersDB.Insert("PhysicalAccessAdMail", value.ToString(CultureInfo.InvariantCulture));
                }
                else
                {
                    parametersDB.Update("PhysicalAccessAdMail", value.ToString(CultureInfo.InvariantCulture));
                }
            }
        }
        public static string AdCardID
        {
            get
            {
                ParametersDB parametersDB = new ParametersDB();
                // Returned as stored, with no empty-string default. The setter follows the same
                // pattern as AdLoggon.
                return (parametersDB.Retrieve("PhysicalAccessAdCardID"));
            }
            set
            {
                ParametersDB parametersDB = new ParametersDB();
                if (parametersDB.Retrieve("PhysicalAccessAdCardID") == null)
                {
                    parametersDB.Insert("PhysicalAccessAdCardID", value.ToString(CultureInfo.InvariantCulture));
                }
                else
                {
                    parametersDB.Update("PhysicalAccessAdCardID", value.ToString(CultureInfo.InvariantCulture));
                }
            }
        }
        public static DateTime AdExpirationDate
        {
            get
            {
                ParametersDB parametersDB = new ParametersDB();
                string dataHora = parametersDB.Retrieve("PhysicalAccesAdExpirationDate");

                if (dataHora == null)
                {
                    // When the key is missing, the setter stores a fixed default date first, and
                    // that same date is returned. Later reads parse the stored text instead.
                    AdExpirationDate = new DateTime(2013, 04, 01);
                    return new DateTime(2013, 04, 01);
                }
                return Convert.ToDateTime(dataHora, CultureInfo.InvariantCulture);
            }
            set
            {
                ParametersDB parametersDB = new ParametersDB();
                if (parametersDB.Retrieve("PhysicalAccesAdExpirationDate") == null)
                {
                    // yyyy/MM/dd keeps only the date, so any time of day is discarded and reads
                    // back as midnight.
                    parametersDB.Insert("PhysicalAccesAdExpirationDate", value.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture));
                }
                else
                {
                    parametersDB.Update("PhysicalAccesAdExpirationDate", value.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture));
                }
            }
        }

        public static string AdPassword
        {
            get
            {
                ParametersDB parametersDB = new ParametersDB();
                string password = parametersDB.Retrieve("PhysicalAccesAdPassword");
                // The stored text goes straight to Decrypt with no missing-key branch. What a read
                // returns before any password is saved depends on Cryptography.Decrypt.
                return Cryptography.Decrypt("<ENCRYPTION_KEY>", password);
            }
            set
            {
                ParametersDB parametersDB = new ParametersDB();
                if (parametersDB.Retrieve("PhysicalAccesAdPassword") == null)
                {
                    // ToString on a string returns the same text, so the plain value is encrypted
                    // with the same key string the getter uses to decrypt.
                    parametersDB.Insert("PhysicalAccesAdPassword", Cryptography.Encrypt("<ENCRYPTION_KEY>", value.ToString(CultureInfo.InvariantCulture)));
                }
                else
                {
                    parametersDB.Update("PhysicalAccesAdPassword", Cryptography.Encrypt("<ENCRYPTION_KEY>", value.ToString(CultureInfo.InvariantCulture)));
                }
            }
        }
        public static string AdServerAddress
        {
            get
            {
                ParametersDB parametersDB = new ParametersDB();
                // Returned as stored, with no empty-string default.
                return (parametersDB.Retrieve("PhysicalAccesAdServerAddress"));
            }
            set
            {
                ParametersDB parametersDB = new ParametersDB();
                if (parametersDB.Retrieve("PhysicalAccesAdServerAddress") == null)
                {
                    parametersDB.Insert("PhysicalAccesAdServerAddress", value.ToString(CultureInfo.InvariantCulture));
                }
                else
                {
                    parametersDB.Update("PhysicalAccesAdServerAddress", value.ToString(CultureInfo.InvariantCulture));
                }
            }
        }
        public static bool IsFromFile
        {
            get
            {
                ParametersDB parametersDB = new ParametersDB();
                // Convert.ToBoolean returns false for null and accepts True or False in any letter
                // case. Other text, such as 1 or yes, throws FormatException instead of reading as
                // false.
                return Convert.ToBoolean(parametersDB.Retrieve("PhysicalAccesIsFromFile"));
            }
            set
            {
                ParametersDB parametersDB = new ParametersDB();
                if (parametersDB.Retrieve("PhysicalAccesIsFromFile") == null)
                {
                    parametersDB.Insert("PhysicalAccesIsFromFile", value.ToString(CultureInfo.InvariantCulture));
                }
                else
                {
                    parametersDB.Update("PhysicalAccesIsFromFile", value.ToString(CultureInfo.InvariantCulture));
                }
            }
        }
        public static string AdDomain
        {
            get
            {
                ParametersDB parametersDB = new ParametersDB();
                return (parametersDB.Retrieve("PhysicalAccessAdDomain"));
            }
            set
            {
                ParametersDB parametersDB = new ParametersDB();
                if (parametersDB.Retrieve("PhysicalAccessAdDomain") == null)
                {
                    // The value is written as given, with no ToString call.
                    parametersDB.Insert("PhysicalAccessAdDomain", value);
                }
                else
                {
                    parametersDB.Update("PhysicalAccessAdDomain", value);
                }
            }
        }
        public static string BaseDN
        {
            get
            {
                ParametersDB parametersDB = new ParametersDB();
                string adDomain = parametersDB.Retrieve("PhysicalAccessBaseDN");
                if (adDomain == null)
                {
                    // Unlike the other string getters in this class, a missing key reads as an
                    // empty string.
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
                if (parametersDB.Retrieve("PhysicalAccessBaseDN") == null)
                {
                    parametersDB.Insert("PhysicalAccessBaseDN", value.ToString());
                }
                else
                {
                    parametersDB.Update("PhysicalAccessBaseDN", value.ToString());
                }
            }
        }
        public static int AdAccessProvider
        {
            get
            {
                ParametersDB parametersDB = new ParametersDB();
                string numero = parametersDB.Retrieve("PhysicalAccessAdAccessProvider");
                
                // The default is 1 whenever the stored text is missing or not an integer.
                int defaultValue = 1;

                int adAccessProviderId;
                if (int.TryParse(numero, out adAccessProviderId))
                {
                    return adAccessProviderId;
                }

                return defaultValue;
            }
            set
            {

                ParametersDB parametersDB = new ParametersDB();
                // The same check-then-insert-or-update as every other setter. The first assignment
                // creates the parameter.
                if (parametersDB.Retrieve("PhysicalAccessAdAccessProvider") == null)
                {
                    parametersDB.Insert("PhysicalAccessAdAccessProvider", value.ToString());
                }
                else
                {
                    parametersDB.Update("PhysicalAccessAdAccessProvider", value.ToString());
                }
            }
        }
    }
}
