/*
 * Reads and writes the PIN code importer's configuration as named text values in the parameter
 * table through ParametersDB, and exposes each value as a typed static property. Every accessor
 * creates its own ParametersDB. Setters first call Retrieve, then call Insert when it returns null
 * and Update otherwise, so each write costs two calls and nothing is cached between reads. Getters
 * turn a missing or unparseable value into a fixed default: None, DateTime.MinValue, 0, -1, 1,
 * false, null or an empty string, depending on the property. The PIN password is the only value
 * passed through Cryptography.
 */
using System;
using System.Globalization;
using JalvaTec.tormeTro.Host.Business.DataAccess;
using JalvaTec.Core.Security;

namespace JalvaTec.tormeTro.Host.Business.AdvancedSettings
{
    public class CodePINImporterSettings : Settings
    {

        /// <summary>
        /// Inside this class the name Type means this enum, not System.Type, which is why
        /// typeof(Type) below resolves to it. Values start at 1, so None is 1 and Monthly is 4, and
        /// the enum's default value 0 names no member.
        /// </summary>
        public enum Type
        {
            None = 1,
            Daily,
            Weekly,
            Monthly
        }

        /// <summary>
        /// Stored as the member name that ToString produces, so Weekly is written as "Weekly".
        /// Enum.Parse also accepts a numeric string such as "3". It throws ArgumentException for
        /// text that is neither a member name nor a number.
        /// </summary>
        public static Type IntervalType
        {
            get
            {
                ParametersDB parameterDb = new ParametersDB();
                string value = parameterDb.Retrieve("CodePINImporterType");

                if (value != null)
                    return (Type)Enum.Parse(typeof(Type), value);

                // When no value exists yet, the getter writes None through its own setter. The
                // first read therefore creates the row, and later reads take the parse path above.
                IntervalType = Type.None;
                return Type.None;
            }
            set
            {
                ParametersDB parameterDb = new ParametersDB();
                if (parameterDb.Retrieve("CodePINImporterType") == null)
                    parameterDb.Insert("CodePINImporterType", value.ToString());
                else
                    parameterDb.Update("CodePINImporterType", value.ToString());
            }
        }

        /// <summary>
        /// Only the time of day is written, as "HH:mm" in the invariant culture, so seconds and the
        /// date are dropped. Convert.ToDateTime fills in the current date when it parses that
        /// time-only text, so a stored "07:30" reads back as today at 07:30:00. A missing value
        /// gives DateTime.MinValue.
        /// </summary>
        public static DateTime Hour
        {
            get
            {
                ParametersDB parameterDb = new ParametersDB();
                string value = parameterDb.Retrieve("CodePINImporterHour");

                return value == null ? DateTime.MinValue : Convert.ToDateTime(value, CultureInfo.InvariantCulture);
            }
            set
            {
                ParametersDB parameterDb = new ParametersDB();
                if (parameterDb.Retrieve("CodePINImporterHour") == null)
                    parameterDb.Insert("CodePINImporterHour", value.ToString("HH:mm", CultureInfo.InvariantCulture));
                else
                    parameterDb.Update("CodePINImporterHour", value.ToString("HH:mm", CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// Written with date and seconds as "yyyy/MM/dd HH:mm:ss" in the invariant culture, where
        /// the slash stays a slash, so fractions of a second are lost: a value 2.75 s past the
        /// minute reads back as 2 s. A missing value yields DateTime.MinValue, which is earlier
        /// than any real run.
        /// </summary>
        public static DateTime LastExecution
        {
            get
            {
                ParametersDB parameterDb = new ParametersDB();
                string value = parameterDb.Retrieve("CodePINImporterLastExecution");

                return value == null ? DateTime.MinValue : Convert.ToDateTime(value, CultureInfo.InvariantCulture);
            }
            set
            {
                ParametersDB parameterDb = new ParametersDB();
                if (parameterDb.Retrieve("CodePINImporterLastExecution") == null)
                    parameterDb.Insert("CodePINImporterLastExecution", value.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture));
                else
                    parameterDb.Update("CodePINImporterLastExecution", value.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// Reads and writes the parameter named CredentialImporterDay, so any other code using that
        /// key shares this value. int.TryParse fails for null or non-numeric text, and the getter
        /// then returns 0.
        /// </summary>
        public static int Day
        {
            get
            {
                var parameterDb = new ParametersDB();
                string weekday = parameterDb.Retrieve("CredentialImporterDay");
                int day = 0;
                if (int.TryParse(weekday, out day))
                    return day;
                return 0;
            }

            set
            {
                var parameterDb = new ParametersDB();
                if (parameterDb.Retrieve("CredentialImporterDay") == null)
                    parameterDb.Insert("CredentialImporterDay", value.ToString());
                else
                    parameterDb.Update("CredentialImporterDay", value.ToString());
            }
        }

        /// <summary>
        /// Stored through bool.ToString as "True" or "False", which bool.TryParse reads back
        /// case-insensitively. A missing value or any other text leaves the result false, so
        /// reading before any write gives false.
        /// </summary>
        public static bool FirstColumnIsName
        {
            get
            {
                var parameterDb = new ParametersDB();
                string firstColumnName = parameterDb.Retrieve("PinFirstColumnIsName");
                bool isFirstColumn = false;
                bool.TryParse(firstColumnName, out isFirstColumn);
                return isFirstColumn;
            }
            set
            {
                var parameterDb = new ParametersDB();
                if (parameterDb.Retrieve("PinFirstColumnIsName") == null)
                    parameterDb.Insert("PinFirstColumnIsName", value.ToString());
                else
                    parameterDb.Update("PinFirstColumnIsName", value.ToString());
            }
        }

        /// <summary>
        /// Returns -1 when the value is missing or is not an integer, which keeps it apart from
        /// every non-negative column number. A stored "2" reads as 2.
        /// </summary>
        public static int PinDomainColumn
        {
            get
            {
                var parameterDb = new ParametersDB();
                string columnDomain = parameterDb.Retrieve("PinDomainColumn");
                int columnNumber = 0;
                if (int.TryParse(columnDomain, out columnNumber))
                    return columnNumber;
                return -1;
            }

            set
            {
                var parameterDb = new ParametersDB();
                if (parameterDb.Retrieve("PinDomainColumn") == null)
                    parameterDb.Insert("PinDomainColumn", value.ToString());
                else
                    parameterDb.Update("PinDomainColumn", value.ToString());
            }
        }

        /// <summary>
        /// Uses the same -1 fallback as PinDomainColumn, and the setter formats the number in the
        /// invariant culture.
        /// </summary>
        public static int PinLogonColumn
        {
            get
            {
                var parameterDb = new ParametersDB();
                string columnLogin = parameterDb.Retrieve("PinLogonColumn");
                int columnNumber = 0;
                if (int.TryParse(columnLogin, out columnNumber))
                    return columnNumber;
                return -1;
            }

            set
            {
                var parameterDb = new ParametersDB();
                if (parameterDb.Retrieve("PinLogonColumn") == null)
                    parameterDb.Insert("PinLogonColumn", value.ToString(CultureInfo.InvariantCulture));
                else
                    parameterDb.Update("PinLogonColumn", value.ToString(CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// Falls back to -1 when unset or unparseable, like the other column positions.
        /// </summary>
        public static int SecurityPinCodeColumn
        {
            get
            {
                var parameterDb = new ParametersDB();
                string securityPinCodeColumn = parameterDb.Retrieve("SecurityPinCodeColumn");
                int column;
                if (int.TryParse(securityPinCodeColumn, out column))
                    return column;
                return -1;
            }

            set
            {
                var parameterDb = new ParametersDB();
                if (parameterDb.Retrieve("SecurityPinCodeColumn") == null)
                    parameterDb.Insert("SecurityPinCodeColumn", value.ToString(CultureInfo.InvariantCulture));
                else
                    parameterDb.Update("SecurityPinCodeColumn", value.ToString());
            }
        }

        /// <summary>
        /// Returns -1 when unset or unparseable, matching the other column positions.
        /// </summary>
        public static int PinCodeColumn
        {
            get
            {
                var parameterDb = new ParametersDB();
                string columnPin = parameterDb.Retrieve("PinCodeColumn");
                int columnNumber = 0;
                if (int.TryParse(columnPin, out columnNumber))
                    return columnNumber;
                return -1;
            }

            set
            {
                var parameterDb = new ParametersDB();
                if (parameterDb.Retrieve("PinCodeColumn") == null)
                    parameterDb.Insert("PinCodeColumn", value.ToString());
                else
                    parameterDb.Update("PinCodeColumn", value.ToString());
            }
        }

        /// <summary>
        /// Reads false unless the stored text parses as true, so reading before any write gives
        /// false.
        /// </summary>
        public static bool PinIsFromFile
        {
            get
            {
                var parameterDb = new ParametersDB();
                string isFromFile = parameterDb.Retrieve("PinIsFromFile");
                bool isFrom = false;
                bool.TryParse(isFromFile, out isFrom);
                return isFrom;
            }

            set
            {
                var parameterDb = new ParametersDB();
                if (parameterDb.Retrieve("PinIsFromFile") == null)
                    parameterDb.Insert("PinIsFromFile", value.ToString());
                else
                    parameterDb.Update("PinIsFromFile", value.ToString());
            }
        }

        /// <summary>
        /// Unlike PinBaseDN and PinServerAddressAD, a missing value reads back as null here, so
        /// callers must handle null. The setter hands value to Insert or Update unchanged.
        /// </summary>
        public static string PinDomainAD
        {
            get
            {
                var parameterDb = new ParametersDB();
                return parameterDb.Retrieve("PinDomainAD");
            }
            set
            {
                var parameterDb = new ParametersDB();
                if (parameterDb.Retrieve("PinDomainAD") == null)
                    parameterDb.Insert("PinDomainAD", value);
                else
                    parameterDb.Update("PinDomainAD", value);
            }
        }

        public static string PinLogonAD
        {
            get
            {
                var parameterDb = new ParametersDB();
                return parameterDb.Retrieve("PinLogonAD");
            }
            set
            {
                var parameterDb = new ParametersDB();
                if (parameterDb.Retrieve("PinLogonAD") == null)
                    parameterDb.Insert("PinLogonAD", value);
                else
                    parameterDb.Update("PinLogonAD", value);
            }
        }

        /// <summary>
        /// Stored encrypted in the parameter table, as the group importer keeps its password, and
        /// decrypted on each read; a password saved in plain text before reads back as it is.
        /// </summary>
        public static string PinPassAD
        {
            get
            {
                var parameterDb = new ParametersDB();
                string password = parameterDb.Retrieve("PinPassAD");
                try
                {
                    // A null stored value returns null without calling Decrypt.
                    return password == null ? null : Cryptography.Decrypt("<ENCRYPTION_KEY>", password);
                }
                catch (Exception e) when (e is FormatException || e is System.Security.Cryptography.CryptographicException)
                {
                    // Only format and cryptographic failures fall back to the stored text. Any
                    // other exception from Decrypt reaches the caller.
                    return password;
                }
            }
            // Both the insert path and the update path encrypt with the same key that the getter
            // decrypts with, so a value written here round-trips through the getter.
            set
            {
                var parameterDb = new ParametersDB();
                if (parameterDb.Retrieve("PinPassAD") == null)
                    parameterDb.Insert("PinPassAD", Cryptography.Encrypt("<ENCRYPTION_KEY>", value));
                else
                    parameterDb.Update("PinPassAD", Cryptography.Encrypt("<ENCRYPTION_KEY>", value));
            }
        }

        /// <summary>
        /// Reads false unless the stored text parses as true, so absence means false.
        /// </summary>
        public static bool PinUseSafePinAD
        {
            get
            {
                var parameterDb = new ParametersDB();
                string isUseSafePin = parameterDb.Retrieve("PinUseSafePinAD");
                bool isUse = false;
                bool.TryParse(isUseSafePin, out isUse);
                return isUse;
            }

            set
            {
                var parameterDb = new ParametersDB();
                if (parameterDb.Retrieve("PinUseSafePinAD") == null)
                    parameterDb.Insert("PinUseSafePinAD", value.ToString());
                else
                    parameterDb.Update("PinUseSafePinAD", value.ToString());
            }
        }

        /// <summary>
        /// Returns null when the key is absent, as PinDomainAD does.
        /// </summary>
        public static string PinPhysicalIdentifierAD
        {
            get
            {
                var parameterDb = new ParametersDB();
                return parameterDb.Retrieve("PinPhysicalIdentifierAD");
            }
            set
            {
                var parameterDb = new ParametersDB();
                if (parameterDb.Retrieve("PinPhysicalIdentifierAD") == null)
                    parameterDb.Insert("PinPhysicalIdentifierAD", value);
                else
                    parameterDb.Update("PinPhysicalIdentifierAD", value);
            }
        }

        public static string PinSafePhysicalIdentifierAD
        {
            get
            {
                var parameterDb = new ParametersDB();
                return parameterDb.Retrieve("PinSafePhysicalIdentifierAD");
            }
            set
            {
                var parameterDb = new ParametersDB();
                if (parameterDb.Retrieve("PinSafePhysicalIdentifierAD") == null)
                    parameterDb.Insert("PinSafePhysicalIdentifierAD", value);
                else
                    parameterDb.Update("PinSafePhysicalIdentifierAD", value);
            }
        }

        /// <summary>
        /// A null from the table becomes an empty string, so callers always get a string. The
        /// setter calls value.ToString(), which throws NullReferenceException on a null value
        /// before any write happens.
        /// </summary>
        public static string PinBaseDN
        {
            get
            {
                var parameterDb = new ParametersDB();
                string baseDn = parameterDb.Retrieve("PinBaseDN");
                return baseDn ?? "";
            }
            set
            {
                var parameterDb = new ParametersDB();
                if (parameterDb.Retrieve("PinBaseDN") == null)
                    parameterDb.Insert("PinBaseDN", value.ToString());
                else
                    parameterDb.Update("PinBaseDN", value.ToString());
            }
        }

        /// <summary>
        /// Uses the same empty-string fallback as PinBaseDN, and a null value likewise throws from
        /// ToString in the setter.
        /// </summary>
        public static string PinServerAddressAD
        {
            get
            {
                var parameterDb = new ParametersDB();
                var pinServerAddressAd = parameterDb.Retrieve("PinServerAddressAD");
                return pinServerAddressAd == null ? string.Empty : pinServerAddressAd;
            }
            set
            {
                var parameterDb = new ParametersDB();
                if (parameterDb.Retrieve("PinServerAddressAD") == null)
                    parameterDb.Insert("PinServerAddressAD", value.ToString());
                else
                    parameterDb.Update("PinServerAddressAD", value.ToString());
            }
        }

        /// <summary>
        /// Unlike the column positions, a missing or non-numeric value falls back to 1 rather than
        /// -1, so an unset provider reads as 1.
        /// </summary>
        public static int PinAccessProviderAD
        {
            get
            {
                var parameterDb = new ParametersDB();
                string accessProviderAD = parameterDb.Retrieve("PinAccessProviderAD");
                int column;
                if (int.TryParse(accessProviderAD, out column))
                    return column;
                return 1;
            }

            set
            {
                var parameterDb = new ParametersDB();
                if (parameterDb.Retrieve("PinAccessProviderAD") == null)
                    parameterDb.Insert("PinAccessProviderAD", value.ToString());
                else
                    parameterDb.Update("PinAccessProviderAD", value.ToString());
            }
        }
    }
}
